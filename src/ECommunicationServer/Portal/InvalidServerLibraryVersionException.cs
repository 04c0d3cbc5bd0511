/*
 * Exception signalling an incompatible server library version; it uses a localized resource
 * message by default, or takes a custom message or an inner exception.
 */
using System;
using System.Runtime.Serialization;
using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Portal
{
  [Serializable]
  public class InvalidServerLibraryVersionException : UserException
  {
    public InvalidServerLibraryVersionException() : base(DefaultMessage)
    {
    }

    public InvalidServerLibraryVersionException(String message) : base(message)
    {
    }

    public InvalidServerLibraryVersionException(Exception innerException) : base(DefaultMessage, innerException)
    {
    }

    /// <summary>
    /// This constructor is required for deserialization; BinarySerializeObject refuses
    /// ISerializable types that lack this constructor signature.
    /// </summary>
    protected InvalidServerLibraryVersionException(SerializationInfo info, StreamingContext ctx)
      : base(info, ctx)
    {
    }

    private static string DefaultMessage
    {
      get { return Properties.Resources.INVALID_GATEWAY_SERVER_LIBRARY_VERSION; }
    }
  }
}
