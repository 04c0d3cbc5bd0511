using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using VALVIVEX.Tools.Exceptions;
using CGM.Tools.Certificates;
using ECommunicationServer.Certificates;
using ECommunicationServer.Configuration;
using ECommunicationServer.Services.WebReferences;

namespace ECommunicationServer.Services
{
    /// <summary>Provides access to a web method. Intervals between consecutive method calls are respected.</summary>
    /// <typeparam name="SRVC">Type of service to invoke.</typeparam>
    /// <typeparam name="REQ">Type of request for the method.</typeparam>
    /// <typeparam name="RESP">Type of response from the method.</typeparam>
    internal abstract class WebMethodWrapper<SRVC, REQ, RESP> 
        where SRVC : EkrSoapHttpClientProtocol, new()
    {
        #region Constructor

        /// <summary>Creates a new instance of WebMethodWrapper class.</summary>
        /// <param name="serviceName">Name of the service to use. It is appended to the service URL.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when name is null reference.</exception>
        protected WebMethodWrapper(string serviceName)
        {
            if (String.IsNullOrEmpty(serviceName))
                throw new ArgumentNullException("serviceName");
            
            _serviceName = serviceName;
        }

        #endregion // Constructor



        #region Public Methods

        /// <summary>
        /// Sends one request under the wrapper's lock, using settingsOverride when it is given and
        /// the global settings and cached certificate otherwise.
        /// </summary>
        public RESP ProcessRequest(REQ request, ServerSettings settingsOverride)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            RESP response = default(RESP);

            // Serializes all requests through this wrapper and guards the cached certificate and
            // sequencer.
            lock (_sync)
            {
                // all settings should be READ FROM SETTINGS ONCE since they might change between their accesses (we have no settings versioning ..)
                ServerSettings settings;
                X509Certificate authCertificate = null;

                // a) explicitly specified settings
                if (settingsOverride != null)
                {
                    settings = settingsOverride;
                    // Override settings bypass the cache and load the certificate on every call.
                    authCertificate = LoadAuthenticationCertificate(settings.AuthenticationCertificateInfo);
                }

                // b) default (global) settings
                else
                {
                    // Reload certificate on demand (in case user has changed the certificate and saved settings)
                    settings = ServerContext.ServerSettings;
                    // Reloads when the configured issuer or serial number no longer matches the
                    // cached certificate.
                    if (!CertificateIsActual(_certificate, settings.AuthenticationCertificateInfo))
                        _certificate = LoadAuthenticationCertificate(settings.AuthenticationCertificateInfo);

                    authCertificate = _certificate;
                }

                // Read service common settings
                string url = ServerContext.GetURL(ServerContext.UseTestUrls) + _serviceName;
                // B2BServicesTimeout is in seconds; e.g. 30 gives 30000 ms.
                int timeout = 1000 * settings.B2BServicesTimeout;

                // Created lazily and only once, so later changes to the customer category have no
                // effect on an existing wrapper.
                if (_sequencer == null)
                    _sequencer = CreateServiceSequencer(ServerContext.CustomerCategory, _serviceName);

                // Prepare proxy ..
                using (SRVC service = new SRVC())
                {
                    service.AllowAutoRedirect = true;
                    service.Url = url;
                    service.UseDefaultCredentials = false;
                    service.ClientCertificates.Add(authCertificate);
                    service.Timeout = timeout;

                    service.SecurityProtocol = settings.SecurityProtocol;


                    try
                    {
                        _sequencer.Process(() =>
                            {
                                response = ProcessRequestInternal(service, request);
                            });
                    }
                    catch (WebException e)
                    {
                        // Converted into a UserWebException with a message suited to the HTTP
                        // status.
                        throw UserWebExceptionFromWebException(e);
                    }
                    catch (System.IO.IOException e)
                    {
                        throw UserWebExceptionFromIOException(e);
                    }
                }
            }

            return response;
        }

        #endregion // Public Methods



        #region Protected Methods

        /// <summary>Invokes the actual web method.</summary>
        /// <param name="service">Service instance to use. No need to check for null.</param>
        /// <param name="request">Request for the method. No need to check for null.</param>
        /// <returns>Result from web method invocation.</returns>
        protected abstract RESP ProcessRequestInternal(SRVC service, REQ request);

        #endregion // Protected Methods



        #region Private Methods

        /// <summary>
        /// Searches the store that matches the account the process runs under; a certificate
        /// without a private key is of no use for client authentication.
        /// </summary>
        private static X509Certificate2 LoadAuthenticationCertificate(ICertificateInfo ci)
        {
            // Check authentication certificate has been already specified
            if (ci == null)
                throw new MissingAuthCertificateException();

            X509Certificate2 certificate = null;

            // First try to search for the certificate in the appropriate store location.
            if (ServerContext.IsRunningUnderLocalSystemAccount)
                certificate = CertificateDescriptor.FindCertificateInStore(CertStoreLocation.LocalMachine, ci);
            else
                certificate = CertificateDescriptor.FindCertificateInStore(CertStoreLocation.CurrentUser, ci);

            // When certificate has not been found but it is needed, we try to find it in service certificate store (or
            // return immediately if not running as service)
            if (certificate == null || !certificate.HasPrivateKey)
            {
                // The service store is tried only when running as a service, and only replaces the
                // first result when it finds something.
                if (ServerContext.IsRunningAsService)
                {
                    X509Certificate2 serviceCertificate = CertificateDescriptor.FindCertificateInStore(CertStoreLocation.CurrentService, ci);
                    if (serviceCertificate != null)
                        certificate = serviceCertificate;
                }
            }

            // Separate messages distinguish a certificate that is missing from one that lacks its
            // private key.
            if (certificate == null)
                throw new UserException(String.Format(Properties.Resources.CERTIFICATE_S_0_I_0_NOT_FOUND, ci.SerialNumber, ci.Issuer));
            if (!certificate.HasPrivateKey)
                throw new UserException(String.Format(Properties.Resources.NO_PRIV_KEY_FOR_CERT_S_0_I_0_FOUND, ci.SerialNumber, ci.Issuer));

            return certificate;
        }


        private static bool CertificateIsActual(X509Certificate2 certificate, ICertificateInfo ci)
        {
            // Check authentication certificate has been already specified
            if (ci == null)
                throw new MissingAuthCertificateException();

            if (certificate == null)
                return false;

            // Compares by issuer and serial number, ignoring case.
            return certificate.Issuer.Equals(ci.Issuer, StringComparison.CurrentCultureIgnoreCase) && certificate.SerialNumber.Equals(ci.SerialNumber, StringComparison.CurrentCultureIgnoreCase);
        }


        private static ServiceSequencer CreateServiceSequencer(int customerCategory, string serviceName)
        {
            ServiceLimitations limitations = ServiceLimitations.Create(customerCategory, serviceName);
            return new ServiceSequencer(limitations.MaxRequestsPerInterval, limitations.Interval);
        }


        private static UserWebException UserWebExceptionFromWebException(WebException e)
        {
            string msg = Properties.Resources.B2B_COMMUNICATION_FAILURE;
            HttpWebResponse response = e.Response as HttpWebResponse;

            if (response != null)
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                    case HttpStatusCode.Forbidden:
                        msg += "\r\n" + Properties.Resources.B2B_CONNECTION_FORBIDDEN;
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        msg += "\r\n" + Properties.Resources.B2B_SERVICE_UNAVAILABLE;
                        break;
                    case HttpStatusCode.InternalServerError:
                        msg += "\r\n" + Properties.Resources.B2B_INTERNAL_SERVER_ERROR;
                        break;
                }
            }

            // Adds the detail from the underlying WebException after any status-specific text.
            msg += "\r\n" + UserWebException.FromWebException(e).Message;
            return new UserWebException(msg, e);
        }


        private static UserWebException UserWebExceptionFromIOException(System.IO.IOException e)
        {
            return new UserWebException(
                Properties.Resources.B2B_COMMUNICATION_FAILURE + "\r\n" + Properties.Resources.COMMUNICATION_BROKEN, e);
        }

        #endregion // Private Methods



        #region Member variables                
        
        private readonly string _serviceName;

        private ServiceSequencer _sequencer;

        private X509Certificate2 _certificate;

        private object _sync = new object();

        #endregion // Member variables
    }
}
