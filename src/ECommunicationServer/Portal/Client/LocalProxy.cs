using System.Collections.Generic;
using System.Net;
using System.Security.Principal;

namespace ECommunicationServer.Portal.Client
{
  /// <summary>
  /// Runs the command in this process, under the Windows identity of the calling process.
  /// </summary>
  internal class LocalProxy : IProxy
  {
    public void Initialize(string url, ICredentials credentials, Dictionary<string, string> properties)
    {
    }

    public CallResult Execute(IRemoteExecutable target, CallContext context)
    {
      using (var identity = WindowsIdentity.GetCurrent())
      {
        return ServerContext.Execute(target, context, identity);
      }
    }
  }
}
