/*
 * The delegate and the interface method share one signature, a call context plus the caller's
 * principal.
 */
using System.Security.Principal;


namespace ECommunicationServer.Portal
{
  internal delegate void RemoteMethodInvoker(CallContext context, IPrincipal user);

  interface IRemoteExecutable
  {
    void Execute(CallContext context, IPrincipal user);
  }
}
