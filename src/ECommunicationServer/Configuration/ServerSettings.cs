using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using CGM.Tools.Certificates;
using CGM.Tools.Helpers;
using System.Runtime.Serialization;

namespace ECommunicationServer.Configuration
{
    /// <summary>
    /// Encapsulates ECommunication server settings which should be persisted
    /// and resotred from xml. 
    /// </summary>
    [Serializable]
    [XmlRoot("ServerSettings", Namespace = "", IsNullable = false)]
    public class ServerSettings : IXmlSerializable, ISerializable, ICloneable
    {
        /// <summary>
        /// Never assigned from Defaults. It keeps the zero value of SecurityProtocolType unless the
        /// serialization constructor restores a value.
        /// </summary>
        SecurityProtocolType _securityProtocolDefault;
        /// <summary>
        /// Field initializers run before either constructor body, so every construction reads
        /// Defaults.Instance and may trigger its first load.
        /// </summary>
        int _cacheExpirationDefault =
             Defaults.Instance.ServerDefaults.Cache.Expiration;

        TimeUnits _cacheExpirationUnitsDefault =
            Defaults.Instance.ServerDefaults.Cache.Units;

        int _B2BServicesTimeoutDefault =
            Defaults.Instance.ServerDefaults.B2BServices.Timeout;

        /// <summary>
        /// Starts as true. Only the serialization constructor sets it to false, and only when the
        /// stream has no SecurityProtocol value.
        /// </summary>
        [NonSerialized]
        private bool _serverSupportsSecurityProtocol = true;

        /// <summary>
        /// Initializes a new instance of the ECommunicationServer.ServerSettings class.
        /// </summary>
        public ServerSettings()
        {
            CacheExpiration = _cacheExpirationDefault;
            CacheExpirationUnits = _cacheExpirationUnitsDefault;
            B2BServicesTimeout = _B2BServicesTimeoutDefault;
            SecurityProtocol = _securityProtocolDefault;
        }

        /// <summary>
        /// Initializes a new instance of the ECommunicationServer.ServerSettings class.
        /// This constructor is required for serialization.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate.</param>
        /// <param name="context">The destination for this serialization.</param>
        protected ServerSettings(SerializationInfo info, StreamingContext context)
        {
            // The key names must match GetObjectData exactly. The issuer and serial number are
            // present only when this flag is false.
            Boolean isNull = info.GetBoolean("AuthenticationCertificateInfoIsNull");
            if (!isNull)
            {
                String issuer = info.GetString("AuthenticationCertificateInfo.Issuer");
                String serialNumber = info.GetString("AuthenticationCertificateInfo.SerialNumber");
                AuthenticationCertificateInfo = new CertificateInfo(issuer, serialNumber);
            }
            CacheExpiration = info.GetInt32("CacheExpiration");
            // Enums travel as Int32 here and are cast back.
            CacheExpirationUnits = (TimeUnits)info.GetInt32("CacheExpirationUnits");
            B2BServicesTimeout = info.GetInt32("B2BServicesTimeout");
           
            try
            {
                SecurityProtocol = (SecurityProtocolType)info.GetInt32( "SecurityProtocol" );
            }
            catch(SerializationException ex)
            {
                // info.GetInt32( "SecurityProtocol" ) will throw a serialization exception
                // if there is no info.AddValue for this value. This happens when using a newer client with a newer persisted object
                // going to an older server.
                ServerSupportsSecurityProtocol = false;
                // When SecurityProtocol is missing, it keeps the zero value.
                Trace.WriteLine( ex.ToString() );
            }
            

            // The sender's defaults replace the ones taken from Defaults.Instance, so IsEmpty,
            // WriteXml and ReadXml compare against the sender's defaults afterwards.
            _cacheExpirationDefault = info.GetInt32("_cacheExpirationDefault");
            _cacheExpirationUnitsDefault =
                (TimeUnits)info.GetInt32("_cacheExpirationUnitsDefault");
            _B2BServicesTimeoutDefault = info.GetInt32("_B2BServicesTimeoutDefault");
            // _securityProtocolDefault is written together with SecurityProtocol, so it is read
            // only when SecurityProtocol was found.
            if (ServerSupportsSecurityProtocol)
            {
                _securityProtocolDefault =
                    (SecurityProtocolType)info.GetInt32("_securityProtocolDefault");
            }
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The null flag is always written so the reader knows whether the issuer and serial
            // number keys follow.
            info.AddValue("AuthenticationCertificateInfoIsNull", AuthenticationCertificateInfo == null);
            if (AuthenticationCertificateInfo != null)
            {
                info.AddValue("AuthenticationCertificateInfo.Issuer", AuthenticationCertificateInfo.Issuer);
                info.AddValue("AuthenticationCertificateInfo.SerialNumber", AuthenticationCertificateInfo.SerialNumber);
            }
            info.AddValue("CacheExpiration", CacheExpiration);
            info.AddValue("CacheExpirationUnits", (Int32)CacheExpirationUnits);
            info.AddValue("B2BServicesTimeout", B2BServicesTimeout);
            info.AddValue("SecurityProtocol", (Int32)SecurityProtocol);
            

            info.AddValue("_cacheExpirationDefault", _cacheExpirationDefault);
            info.AddValue("_cacheExpirationUnitsDefault", (Int32)_cacheExpirationUnitsDefault);
            info.AddValue("_B2BServicesTimeoutDefault", _B2BServicesTimeoutDefault);
            info.AddValue("_securityProtocolDefault", _securityProtocolDefault);
        }

        /// <summary>
        /// Gets or sets the authentication certificate info.
        /// </summary>
        /// <value>
        /// The authentication certificate info.
        /// </value>
        public CertificateInfo AuthenticationCertificateInfo { get; set; }

        /// <summary>
        /// Defines how long ECommunication server should cache files for.
        /// </summary>
        public int CacheExpiration { get; set; }

        /// <summary>
        /// Units to measure CacheExpiration with.
        /// </summary>
        public TimeUnits CacheExpirationUnits { get; set; }
        /// <summary>
        /// Gets or sets the B2B services timeout.
        /// </summary>
        /// <value>The B2B services timeout.</value>
        public int B2BServicesTimeout { get; set; }

        /// <summary>
        /// Gets or sets the SecurityProtocolType.
        /// </summary>
        /// <value>The security protocol type.</value>
        public SecurityProtocolType SecurityProtocol { get; set; }

        /// <summary>
        /// Gets whether the server supports the ServerSettings.SecurityProtocol property.
        /// </summary>
        /// <value>Whether the server supports the ServerSettings.SecurityProtocol property.</value>
        public bool ServerSupportsSecurityProtocol
        {
            get
            {
                return _serverSupportsSecurityProtocol;
            }
            private set
            {
                _serverSupportsSecurityProtocol = value;
            }
        }

        /// <summary>
        /// This method is reserved and should not be used. When implementing 
        /// the <see cref="IXmlSerializable"/> interface, you should return null 
        /// (Nothing in Visual Basic) from this method, and instead, if specifying 
        /// a custom schema is required, apply the 
        /// <see cref="XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>An <see cref="XmlSchema"/> that describes the XML
        /// representation of the object that is produced by the 
        /// <see cref="IXmlSerializable.WriteXml"/> method and consumed by the 
        /// <see cref="IXmlSerializable.ReadXml"/> method.
        /// </returns>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream 
        /// from which the object is deserialized.</param>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // read the root element
            XmlNodeType nodeType = reader.MoveToContent();
            if (nodeType != XmlNodeType.Element)
            {
                throw new InvalidDataException(String.Format(
                    "Invalid start node type '{0}', name '{1}'.",
                    nodeType, reader.LocalName));
            }

            // Captured before ReadStartElement, which moves the reader off the root element.
            bool isEmptyElement = reader.IsEmptyElement;
            int startNodeDepth = reader.Depth;

            // set to default values, then check if they have been overridden
            // in the xml
            AuthenticationCertificateInfo = null;
            // Reset everything so that elements absent from the XML do not keep values from an
            // earlier read.
            CacheExpiration = _cacheExpirationDefault;
            CacheExpirationUnits = _cacheExpirationUnitsDefault;
            B2BServicesTimeout = _B2BServicesTimeoutDefault;
            SecurityProtocol = _securityProtocolDefault;
            ServerSupportsSecurityProtocol = true;

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                // read inside root element
                while (reader.Depth > startNodeDepth && (
                    reader.NodeType == XmlNodeType.Element || reader.Read()))
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.LocalName)
                        {
                            case "authenticationCertificate":
                                {
                                    string issuer = null;
                                    string serialNumber = null;
                                    // Other attributes are ignored. A missing Issuer or
                                    // SerialNumber stays null in the CertificateInfo.
                                    for (int i = 0; i < reader.AttributeCount; i++)
                                    {
                                        reader.MoveToAttribute(i);
                                        if (reader.LocalName == "Issuer")
                                        {
                                            issuer = reader.Value;
                                        }
                                        else if (reader.LocalName == "SerialNumber")
                                        {
                                            serialNumber = reader.Value;
                                        }
                                    }
                                    AuthenticationCertificateInfo =
                                        new CertificateInfo(issuer, serialNumber);
                                    reader.Skip();
                                    break;
                                }

                            case "cache":
                                {
                                    string s = reader.GetAttribute("expiration");
                                    if (!String.IsNullOrEmpty(s))
                                    {
                                        // XmlConvert.ToInt32 throws FormatException on text that
                                        // is not an integer.
                                        CacheExpiration = XmlConvert.ToInt32(s);
                                    }

                                    s = reader.GetAttribute("units");
                                    if (!String.IsNullOrEmpty(s))
                                    {
                                        // Enum.Parse is case-sensitive and accepts names or
                                        // numeric text. An unknown name throws ArgumentException.
                                        CacheExpirationUnits = (TimeUnits)
                                            Enum.Parse(typeof(TimeUnits), s);
                                    }
                                    reader.Skip();
                                    break;
                                }
                            case "services":
                                {
                                    string s = reader.GetAttribute("timeout");
                                    if (!String.IsNullOrEmpty(s))
                                    {
                                        B2BServicesTimeout = XmlConvert.ToInt32(s);
                                    }
                                    s = reader.GetAttribute("SecurityProtocol");
                                    if (!String.IsNullOrEmpty(s))
                                    {
                                        // Stored as a number, matching the integer written by
                                        // WriteXml.
                                        SecurityProtocol = (SecurityProtocolType)XmlConvert.ToInt32(s);
                                    }
                                    reader.Skip();
                                    break;
                                }
                            default:
                                {
                                    // ignore unknown or errored elements
                                    reader.Skip();
                                    break;
                                }
                        }
                    }
                }

                // if we skipped any children, skip all end elements until
                // we reach the end of the root element
                nodeType = reader.MoveToContent();
                // Consumes the root's end tag so the caller resumes after this element.
                if (nodeType == XmlNodeType.EndElement)
                {
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to 
        /// which the object is serialized.</param>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // The root element is written by the caller. Child elements are written only when they
            // differ from the defaults.
            if (this.AuthenticationCertificateInfo != null)
            {
                writer.WriteStartElement("authenticationCertificate");
                writer.WriteAttributeString("Issuer", this.AuthenticationCertificateInfo.Issuer);
                writer.WriteAttributeString("SerialNumber", this.AuthenticationCertificateInfo.SerialNumber);
                writer.WriteEndElement();
            }

            // Both attributes are written together. For example, expiration 2 with units Hours
            // against defaults of 1 and Hours gives <cache expiration="2" units="Hours"/>.
            if (CacheExpiration != _cacheExpirationDefault ||
                CacheExpirationUnits != _cacheExpirationUnitsDefault)
            {
                writer.WriteStartElement("cache");
                writer.WriteAttributeString("expiration",
                    XmlConvert.ToString(CacheExpiration));
                writer.WriteAttributeString("units", CacheExpirationUnits.ToString());
                writer.WriteEndElement();
            }

            if (B2BServicesTimeout != _B2BServicesTimeoutDefault
                || SecurityProtocol != _securityProtocolDefault)
            {
                writer.WriteStartElement("services");
                // Unlike the cache element, each attribute here is written only when that value
                // differs from its default.
                if (B2BServicesTimeout != _B2BServicesTimeoutDefault)
                {
                    writer.WriteAttributeString("timeout",
                        XmlConvert.ToString(B2BServicesTimeout));
                }
                if (SecurityProtocol != _securityProtocolDefault)
                {
                    writer.WriteAttributeString( "SecurityProtocol", 
                        XmlConvert.ToString((int)SecurityProtocol) );
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// True exactly when WriteXml would write no child elements. ServerSupportsSecurityProtocol
        /// is not considered.
        /// </summary>
        internal bool IsEmpty
        {
            get
            {
                return this.AuthenticationCertificateInfo == null
                    && CacheExpiration == _cacheExpirationDefault
                    && CacheExpirationUnits == _cacheExpirationUnitsDefault
                    && B2BServicesTimeout == _B2BServicesTimeoutDefault
                    && SecurityProtocol == _securityProtocolDefault;
            }
        }

        /// <summary>
        /// Serializes settings to an xml string.
        /// </summary>
        public string ToXml()
        {
            XmlPersistor<ServerSettings> persistor = new XmlPersistor<ServerSettings>(this);
            persistor.OmitXmlDeclaration = true;

            return persistor.ToXml();
        }

        /// <summary>
        /// Restores settings from an existing xml string. 
        /// </summary>
        /// 
        /// <param name="xml">The xml string to be restored from.</param>
        public static ServerSettings FromXml(string xml)
        {
            // Null or empty input gives null, not an instance holding the defaults.
            if (String.IsNullOrEmpty(xml))
            {
                return null;
            }

            // Starts from the defaults, and the XML then overrides what it contains.
            ServerSettings settings = new ServerSettings();
            settings.FillFromXml(xml);

            return settings;
        }

        private void FillFromXml(string xml)
        {
            XmlPersistor<ServerSettings> persistor = new XmlPersistor<ServerSettings>(this);
            persistor.FromXml(xml);
        }

        /// <summary>
        /// Determines whether the specified ECommunicationServer.ServerSettings instance is equal 
        /// to the current ECommunicationServer.ServerSettings instance.
        /// </summary>
        /// <param name="obj">The instance of the ECommunicationServer.ServerSettings  class to test for equality.</param>
        /// <returns>
        /// <b>True</b> if both ECommunicationServer.ServerSettings objects are equal, otherwise <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            ServerSettings other = obj as ServerSettings;
            if (other == null)
            {
                return false;
            }

            // The stored defaults are not compared. ServerSupportsSecurityProtocol is compared, so
            // an instance read from a stream without SecurityProtocol differs from a fresh one
            // with equal values.
            return CertInfosAreEqual(AuthenticationCertificateInfo,
                other.AuthenticationCertificateInfo)
                && CacheExpiration == other.CacheExpiration
                && CacheExpirationUnits == other.CacheExpirationUnits
                && B2BServicesTimeout == other.B2BServicesTimeout
                && SecurityProtocol == other.SecurityProtocol
                && ServerSupportsSecurityProtocol == other.ServerSupportsSecurityProtocol;
        }

        private static bool CertInfosAreEqual(CertificateInfo ci1, CertificateInfo ci2)
        {
            if (ci1 == null)
            {
                return (ci2 == null);
            }
            return ci1.Equals(ci2);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current ECommunicationServer.ServerSettings instance.
        /// </returns>
        public override int GetHashCode()
        {
            int hashCode = 0;
            if (AuthenticationCertificateInfo != null)
            {
                hashCode ^= AuthenticationCertificateInfo.GetHashCode();
            }
            // Values are combined by XOR, and Int32.GetHashCode returns the value itself. For
            // example, CacheExpiration 60 and B2BServicesTimeout 60 cancel each other out.
            hashCode ^= CacheExpiration.GetHashCode();
            hashCode ^= CacheExpirationUnits.GetHashCode();
            hashCode ^= B2BServicesTimeout;
            hashCode ^= SecurityProtocol.GetHashCode();
            hashCode ^= ServerSupportsSecurityProtocol.GetHashCode();


            return hashCode;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public ServerSettings Clone()
        {
            ServerSettings cloned =  ObjectCloner.Clone(this);
            // Set explicitly so the copy carries the same flag as this instance, which Equals
            // compares.
            cloned.ServerSupportsSecurityProtocol = this.ServerSupportsSecurityProtocol;
            return cloned;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
