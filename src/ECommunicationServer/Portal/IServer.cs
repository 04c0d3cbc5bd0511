/*
 * Runs a remote-executable target within a call context and reports a CallResult.
 */
using System.Security.Principal;

namespace ECommunicationServer.Portal
{
  interface IServer
  {
    CallResult Execute(IRemoteExecutable target, CallContext context);
  }
}
