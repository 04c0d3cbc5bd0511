/*
 * Reaches the command host in two hops. Initialize reads the address templates and AIS identifiers
 * from the properties. Each Execute asks the auth service for the server name, port and database
 * id of that AIS, fills the host template with them and sends the command through WcfBinaryCall.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.Xml;
using ECommunicationServer.Portal.Client.VALVIVEX.servercore;
using ECommunicationServer.Portal.Hosts;
using ECommunicationServer.Properties;
using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Portal.Client
{
  /// <summary>
  /// Asks the VALVIVEX server where the AIS named by AisType and AisUrl runs, then sends the command
  /// to its <see cref="ICgmServerHost"/> with the AIS database id in the call context.
  /// </summary>
  internal class ValvivexServerProxy : IProxy
  {
    private string _server;
    private string _authUrl;
    private string _hostUrl;
    private string _aisType;
    private string _aisUrl;

    public void Initialize(string url, ICredentials credentials, Dictionary<string, string> properties)
    {
      if (string.IsNullOrEmpty(url))
        throw new ArgumentNullException("url");

      _server = url;
      // A missing key of the four throws KeyNotFoundException. Only AuthUrl gets its {server}
      // placeholder filled here; HostUrl is filled on each call with the server and port the auth
      // service returns.
      _authUrl = properties["AuthUrl"].Replace("{server}", url);
      _hostUrl = properties["HostUrl"];
      _aisType = properties["AisType"];
      _aisUrl = properties["AisUrl"];
    }

    public CallResult Execute(IRemoteExecutable target, CallContext context)
    {
      XmlElement manifest;
      string serverName, serverPort;
      Guid aisDbId;
      bool found;
      var auth = new AuthClient(WcfBinaryCall.CreateBinding(), new EndpointAddress(_authUrl));
      try
      {
        found = auth.AisGetInfoByUrl(out manifest, out serverName, out serverPort, out aisDbId, _aisType, _aisUrl);
        // The client is closed on success and aborted on failure, because closing a faulted WCF
        // client throws again.
        auth.Close();
      }
      catch (Exception e)
      {
        auth.Abort();
        throw WcfBinaryCall.Translate(e, _server, Resources.VALVIVEX_SERVER_0_NOT_FOUND);
      }

      if (!found)
        throw new UserException(string.Format(Resources.VALVIVEX_SERVER_0_NOT_FOUND, _server));

      // The database id goes to the host inside the call context. The returned manifest is not
      // used.
      context["AisDbId"] = aisDbId.ToString();
      string hostUrl = _hostUrl.Replace("{server}", serverName).Replace("{port}", serverPort);
      return WcfBinaryCall.Execute<ICgmServerHost>(hostUrl, target, context, (H, R) => H.Execute(R), Resources.SERVER_0_NOT_FOUND);
    }
  }
}
