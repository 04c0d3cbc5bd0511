/*
 * Exception thrown when a SOAP call gets an HTML page back, carrying the page text both in the
 * message and in ResponseBody. The four-argument constructor names the received and expected
 * content types, and both message builders append any non-blank body between "--" lines.
 */
namespace ECommunicationServer.Services.WebReferences {
    using System.Runtime.Serialization;

    [System.Serializable()]
    public class HtmlResponseException : System.Exception {
        public HtmlResponseException() 
		: this("Unexpected HTML response of a SOAP web service.") {
        }

        public HtmlResponseException(string message) 
		: base(message) {
        }

        public HtmlResponseException(string contentType, string expectedContentType, string responseBody, System.Exception innerException)
		: base(CreateMessage(contentType, expectedContentType, responseBody), innerException) {
            this.ResponseBody = responseBody;
        }

        public HtmlResponseException(string message, string responseBody, System.Exception innerException)
		: base(CreateMessage(message, responseBody), innerException) {
            this.ResponseBody = responseBody;
        }

        protected HtmlResponseException(SerializationInfo info, StreamingContext context)
		: base(info, context) {
        }

        /// <summary>
        /// Kept in the Data dictionary rather than a field, so the serialization constructor
        /// restores it through the base class; reads give null when nothing was stored.
        /// </summary>
        public string ResponseBody {
            get { return this.Data["ResponseBody"]?.ToString(); }
            private set { this.Data["ResponseBody"] = value; }
        }

        private static string CreateMessage(string contentType, string expectedContentType, string responseBody) {
            string message = "Client found response content type of '" + contentType + "', but expected '" + expectedContentType + "'.";
            return CreateMessage(message, responseBody);
        }

        /// <summary>
        /// A blank or null body returns the message alone; otherwise "text/html" against "text/xml"
        /// yields the content-type sentence, "The response body was:", "--", the body and "--." on
        /// separate lines.
        /// </summary>
        private static string CreateMessage(string message, string responseBody) {
            if (string.IsNullOrWhiteSpace(responseBody))
                return message;

            var sb = new System.Text.StringBuilder();
            sb.AppendLine(message);
            sb.AppendLine("The response body was:");
            sb.AppendLine("--");
            sb.AppendLine(responseBody);
            sb.AppendLine("--.");

            return sb.ToString();
        }
    }
}
