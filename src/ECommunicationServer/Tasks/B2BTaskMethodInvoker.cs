/*
 * Delegate for task methods that take a call context, gwUser as a plain string, and the WCF
 * operation context.
 */
using System.ServiceModel;
using ECommunicationServer.Portal;

namespace ECommunicationServer.Tasks
{
  internal delegate void B2BTaskMethodInvoker(CallContext context, string gwUser, OperationContext oCtx);
}
