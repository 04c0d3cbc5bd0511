/*
 * Exception for a denied user action, with a resource text as its default message. Its
 * inner-exception constructors accept only UnauthorizedAccessException, so it can wrap platform
 * access failures but not arbitrary errors.
 */
using System;
using System.Runtime.Serialization;

using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Auth
{
  [Serializable]
  public class UserUnauthorizedAccessException : UserException
  {
    public UserUnauthorizedAccessException() : base(DefaultMessage) { }
    public UserUnauthorizedAccessException(string message) : base(message) { }
    public UserUnauthorizedAccessException(string message, UnauthorizedAccessException innerException) : base(message, innerException) { }
    public UserUnauthorizedAccessException(UnauthorizedAccessException innerException) : base(DefaultMessage, innerException) { }
    protected UserUnauthorizedAccessException(SerializationInfo info, StreamingContext ctx) : base(info, ctx) { }

    static string DefaultMessage { get { return ECommunicationServer.Properties.Resources.UNAUTHORIZED_ACCESS; } }
  }
}
