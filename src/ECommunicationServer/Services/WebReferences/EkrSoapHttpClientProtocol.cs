using System;

namespace ECommunicationServer.Services.WebReferences {
    /// <summary>
    /// Customized base SOAP client protocol with partial support for TLS1.2.
    /// </summary>
    public class EkrSoapHttpClientProtocol : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Left at its default (SystemDefault, numeric 0), the per-request override below is
        /// skipped.
        /// </summary>
        public System.Net.SecurityProtocolType SecurityProtocol { get; set; }

        /// <summary>
        /// Changes ServicePointManager.SecurityProtocol, which is process-wide, so every later
        /// connection in the process is affected, not only this client.
        /// </summary>
        protected override System.Net.WebRequest GetWebRequest(Uri uri) {
            // HACK: Force TLS1.2, eliminating SSL3.
            if (System.Net.ServicePointManager.SecurityProtocol != 0) { // if not the system default
                if ((System.Net.ServicePointManager.SecurityProtocol & System.Net.SecurityProtocolType.Ssl3) == System.Net.SecurityProtocolType.Ssl3)
                    System.Net.ServicePointManager.SecurityProtocol &= ~System.Net.SecurityProtocolType.Ssl3;

                // Flag values: Tls 192, Tls11 768, Tls12 3072. Any set containing Tls11 or Tls12
                // is at least 768, so a value below it means neither is on. For example, Tls alone
                // (192) becomes 4032.
                if (System.Net.ServicePointManager.SecurityProtocol < (System.Net.SecurityProtocolType.Tls11))
                {
                    // Enable TLS1.1 and TLS1.2 too
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;
                    System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
                }
            }

            var r = base.GetWebRequest(uri);

            if (this.SecurityProtocol != System.Net.SecurityProtocolType.SystemDefault)
            {
                var setSpecific = false;
                try
                {
                    // A missing property, a setter that rejects the value, or one that stores
                    // something else all leave setSpecific false and lead to the fallback.
                    var sslProtocolPropInfo = r.GetType().GetProperty("SslProtocols", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (sslProtocolPropInfo != null)
                    {
                        sslProtocolPropInfo.SetValue(r, this.SecurityProtocol);
                        var sp = (System.Security.Authentication.SslProtocols)sslProtocolPropInfo.GetValue(r);
                        // The two enum types differ, so the comparison is by numeric value.
                        setSpecific = (int)sp == (int)this.SecurityProtocol;
                    }
                }
                catch (Exception ex)
                {
                    setSpecific = false;
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }

                if (!setSpecific)
                {
                    // Use a sledgehammer approach, if not possible via reflection.
                    var orignal = System.Net.ServicePointManager.SecurityProtocol;
                    try
                    {
                        // The request is built again by the base class, which gives it the client
                        // certificates, timeout and redirect settings. Restored in finally so that an
                        // exception from it cannot leave the process-wide value changed.
                        System.Net.ServicePointManager.SecurityProtocol = this.SecurityProtocol;
                        r = base.GetWebRequest(uri);
                    }
                    finally
                    {
                        System.Net.ServicePointManager.SecurityProtocol = orignal;
                    }
                }
            }
            return r;
        }

        protected override System.Net.WebResponse GetWebResponse(System.Net.WebRequest request) {
            System.Net.WebResponse response = base.GetWebResponse(request);

            // Check if result is HTML instead of SOAP
            string responseContentType = response.ContentType;
            if (responseContentType != null &&
                responseContentType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase))
            {
                System.Text.Encoding encoding;
                // For example, "text/html; charset=utf-8" yields "utf-8". An unknown name makes
                // GetEncoding throw ArgumentException, which then surfaces instead of
                // HtmlResponseException.
                System.Text.RegularExpressions.Match charsetMatch = System.Text.RegularExpressions.Regex.Match(responseContentType, @"charset=(?<charset>[^;]+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (charsetMatch.Success)
                    encoding = System.Text.Encoding.GetEncoding(charsetMatch.Result("${charset}").Trim());
                else // The default encoding for text/html is ISO-8859-1. When the charset parameter for a text/ media type is not specified, the default is supposed to be US-ASCII as specified in RFC 2046. However, for compatibility with older user agents, the ISO-8859-1 is mostly used. Because of the wide availability of graphical user agent capabilities, compatibility concerns have become a non-issue by now.
                    encoding = System.Text.Encoding.UTF8;

                string message;
                using (var stream = response.GetResponseStream()) {
                    using (var reader = new System.IO.StreamReader(stream, encoding)) {
                        message = reader.ReadToEnd();
                    }
                }

                // Used only in the message. SOAP 1.2 replies are application/soap+xml, and SOAP
                // 1.1 replies are text/xml.
                string expectedContentType = (this.SoapVersion == System.Web.Services.Protocols.SoapProtocolVersion.Soap12) ? "application/soap+xml" : "text/xml";
                throw new ECommunicationServer.Services.WebReferences.HtmlResponseException(responseContentType, expectedContentType, message, null);
            }

            // Any other content type, SOAP faults included, is passed on unchanged.
            return response;
        }
    }
}
