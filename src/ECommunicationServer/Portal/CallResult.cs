/*
 * Response payload wrapping the object returned by a remote execution, serialized back to the
 * caller.
 */
using System;

namespace ECommunicationServer.Portal
{
  [Serializable]
  class CallResult
  {
    public IRemoteExecutable ReturnObject { get; set; }
  }
}
