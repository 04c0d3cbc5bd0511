/*
 * Signals that no authentication certificate is configured. WebMethodWrapper throws it through the
 * parameterless constructor when the certificate info in the settings is null, before it loads or
 * compares any certificate.
 */
using System;
using System.Runtime.Serialization;
using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Services
{
    [Serializable]
    public class MissingAuthCertificateException : UserException
    {
        #region Public Constructors

        /// <summary>
        /// Takes its message from the application resources, so callers need not supply text.
        /// </summary>
        public MissingAuthCertificateException() : base(Properties.Resources.NO_AUTH_CERTIFICATE_CONFIGURED) { }

        
        public MissingAuthCertificateException(string message) : base(message) { }


        public MissingAuthCertificateException(string message, Exception innerException) : base(message, innerException) { }

        #endregion // Public Constructors



        #region Protected Constructors

        // Needed for serialization support.
        protected MissingAuthCertificateException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion // Protected Constructors
    }
}
