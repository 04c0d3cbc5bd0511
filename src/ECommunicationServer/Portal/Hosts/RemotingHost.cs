using System;
using System.Threading;

namespace ECommunicationServer.Portal.Hosts
{
  /// <summary>
  /// The <see cref="IServer"/> published by .NET remoting for <see cref="Client.RemotingProxy"/>; runs
  /// each command through <see cref="ServerContext.Execute"/> under the caller's identity.
  /// </summary>
  internal class RemotingHost : MarshalByRefObject, IServer
  {
    CallResult IServer.Execute(IRemoteExecutable target, CallContext context)
    {
      var principal = Thread.CurrentPrincipal;
      return ServerContext.Execute(target, context, principal != null ? principal.Identity : null);
    }

    public override object InitializeLifetimeService()
    {
      return null;
    }
  }
}
