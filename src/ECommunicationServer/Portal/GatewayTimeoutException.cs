/*
 * Exception raised when the gateway times out; by default its message comes from a localized
 * resource string.
 */
using System;
using System.Runtime.Serialization;
using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Portal
{
  [Serializable]
  public class GatewayTimeoutException : UserException
  {
    public GatewayTimeoutException() : base(DefaultMessage)
    {
    }

    public GatewayTimeoutException(Exception innerException) : base(DefaultMessage, innerException)
    {
    }

    /// <summary>
    /// This deserialization constructor is required, because PortalHelper.BinarySerializeObject
    /// rejects ISerializable types that lack one.
    /// </summary>
    protected GatewayTimeoutException(SerializationInfo info, StreamingContext ctx) : base(info, ctx)
    {
    }

    private static string DefaultMessage
    {
      get { return Properties.Resources.GATEWAY_TIMEOUT; }
    }
  }
}
