/*
 * Request payload pairing the object to execute with the caller's context, exchanged as serialized
 * bytes.
 */
using System;

namespace ECommunicationServer.Portal
{
  [Serializable]
  class CallRequest
  {
    public IRemoteExecutable ExecutableObject { get; set; }
    public CallContext Context { get; set; }
  }
}
