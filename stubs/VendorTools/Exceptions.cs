// Stand-in for the vendor tool library's exceptions (VALVIVEX.Tools.Exceptions): only the members
// this project calls, written from its callers.
using System;
using System.Net;
using System.Runtime.Serialization;

namespace VALVIVEX.Tools.Exceptions
{
    /// <summary>
    /// An exception whose message is meant to be shown to the user as it is.
    /// </summary>
    [Serializable]
    public class UserException : Exception
    {
        public UserException() { }
        public UserException(string message) : base(message) { }
        public UserException(string message, Exception innerException) : base(message, innerException) { }
        protected UserException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A user exception raised by a failed web communication.
    /// </summary>
    [Serializable]
    public class UserWebException : UserException
    {
        public UserWebException(string message, Exception innerException) : base(message, innerException) { }
        protected UserWebException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Describes what failed: the transport status and, when the server answered, its HTTP
        /// status and description.
        /// </summary>
        public static UserWebException FromWebException(WebException e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            string message = string.Format("{0}: {1}", e.Status, e.Message);
            var response = e.Response as HttpWebResponse;
            if (response != null)
                message += string.Format(" (HTTP {0} {1})", (int)response.StatusCode, response.StatusDescription);

            return new UserWebException(message, e);
        }
    }
}
