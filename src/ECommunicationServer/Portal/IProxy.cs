/*
 * A server that receives a URL, credentials and a string property map through Initialize.
 */
using System.Collections.Generic;
using System.Net;

namespace ECommunicationServer.Portal
{
  interface IProxy : IServer
  {
    void Initialize(string url, ICredentials credentials, Dictionary<string, string> properties);
  }
}
