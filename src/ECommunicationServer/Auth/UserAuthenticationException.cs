/*
 * Exception for a failed user authentication. Without a message it uses a resource text. It keeps
 * the authentication scheme and target URI in the inherited Data dictionary rather than in fields,
 * so they need no extra serialization code.
 */
using System;
using System.Runtime.Serialization;

using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Auth
{
  [Serializable]
  public class UserAuthenticationException : UserException
  {
    public UserAuthenticationException() : base(DefaultMessage) { }
    public UserAuthenticationException(string message) : base(message) { }
    public UserAuthenticationException(string message, Exception innerException) : base(message, innerException) { }
    public UserAuthenticationException(Exception innerException) : base(DefaultMessage, innerException) { }
    /// <summary>
    /// Deserialization constructor that a [Serializable] exception needs; it hands everything to
    /// the base class.
    /// </summary>
    protected UserAuthenticationException(SerializationInfo info, StreamingContext ctx) : base(info, ctx) { }

    static string DefaultMessage { get { return ECommunicationServer.Properties.Resources.UNAUTHENTICATED; } }

    public string AuthScheme
    {
      // A direct cast of the Data entry; a value stored under this key that is not a string would
      // throw here.
      get { return (string)Data["AuthScheme"]; }
      set { Data["AuthScheme"] = value; }
    }

    public Uri Uri
    {
      get { return (Uri)Data["Uri"]; }
      set { Data["Uri"] = value; }
    }
  }
}
