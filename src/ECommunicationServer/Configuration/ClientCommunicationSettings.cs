/*
 * Holds the client's choice between connecting directly or through a gateway server, plus a nested
 * ServerSettings block, and stores them as XML through IXmlSerializable. Each scalar setting keeps
 * an explicit value in a nullable field. When none is set it falls back to the matching value in
 * Defaults.Instance.ClientDefaults.Gateway, read anew on every access. WriteXml emits only values
 * that differ from those defaults, and ReadXml first resets everything to the defaults, so
 * anything missing from the XML means the default. ToXml, FromXml and Clone are built on that
 * pair, while Equals and IsEmpty compare effective values rather than whether a field was set.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Helpers = CGM.Tools.Helpers;

namespace ECommunicationServer.Configuration
{
	/// <summary>
	///   Nastavení komunikace E-Kontrol (straní klienta).
	/// </summary>
    [XmlRoot("ClientCommunicationSettings", Namespace = "", IsNullable = false)]
    public sealed class ClientCommunicationSettings : IXmlSerializable
{
        #region Private objects
        /// <summary>
        /// Null means no explicit value, so the getter returns the current default;
        /// _gatewayIsCgmServer works the same way.
        /// </summary>
        bool? _useGateway;
        /// <summary>
        /// Null and empty both count as unset in GatewayServer, so assigning an empty string
        /// restores the default.
        /// </summary>
        string _gatewayServer;
        bool? _gatewayIsCgmServer;
        /// <summary>
        /// Created lazily by the LocalServerSettings getter; assigning null makes the next read
        /// create a fresh ServerSettings.
        /// </summary>
        ServerSettings _localServerSettings;
        #endregion

        #region Public settings
        /// <summary>
        ///   true, pokud si klient bude zajišťovat komunikaci přes <see cref="GatewayServer" />.
        /// </summary>
        /// <value>
        ///   true, pokud si klient bude zajišťovat komunikaci přes <see cref="GatewayServer" />.
        ///   Pokud je hodnota false, klient se bude připojovat přímo.
        /// </value>
        public bool UseGateway
        {
            get { return _useGateway ?? DefaultUseGateway; }
            set { _useGateway = value; }
        }
        /// <summary>
        /// Read on each call rather than cached, so an unset UseGateway follows any later change to
        /// the shared defaults; the other two default properties behave alike.
        /// </summary>
        static bool DefaultUseGateway { get { return Defaults.Instance.ClientDefaults.Gateway.UseGateway; } }


        /// <summary>
        ///   Adresa služby Gateway, přes kterou klient bude komunikovat.
        /// </summary>
        /// <value>
        ///   Adresa služby Gateway, přes kterou klient bude komunikovat.
        /// </value>
        public string GatewayServer
        {
            get { return string.IsNullOrEmpty(_gatewayServer) ? DefaultGatewayServer : _gatewayServer; }
            set { _gatewayServer = value; }
        }
        static string DefaultGatewayServer { get { return Defaults.Instance.ClientDefaults.Gateway.GatewayServer; } }

        /// <summary>
        ///   true, pokud <see cref="GatewayServer" /> je server CGM.
        /// </summary>
        /// <value>
        ///   true, pokud <see cref="GatewayServer" /> je server CGM.
        /// </value>
        public bool GatewayIsCgmServer
        {
            get { return _gatewayIsCgmServer ?? Default_GatewayIsCgmServer; }
            set { _gatewayIsCgmServer = value; }
        }
        static bool Default_GatewayIsCgmServer { get { return Defaults.Instance.ClientDefaults.Gateway.GatewayIsCgmServer; } }

        
        /// <summary>
        ///   Nastavení lokálního serveru.
        /// </summary>
        /// <value>
        ///   Nastavení lokálního serveru.
        /// </value>
        public ServerSettings LocalServerSettings
        {
            // Never returns null, which lets WriteXml, IsEmpty and Equals call members on the
            // result without checking.
            get
            {
                if (_localServerSettings == null)
                {
                    _localServerSettings = new ServerSettings();
                }
                return _localServerSettings;
            }
            set { _localServerSettings = value; }
        }
        #endregion

        #region XML serialization
        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() { return null; }
        /// <summary>
        /// Reads the contents of the current element: an optional mode element whose attributes
        /// carry the three gateway settings, and an optional LocalServerSettings element; any other
        /// child element is skipped.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            XmlNodeType ntype = reader.MoveToContent();
            if (ntype != XmlNodeType.Element) throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", ntype, reader.LocalName));

            // Captured before ReadStartElement moves the reader, because afterwards neither value
            // describes the outer element any longer.
            bool isEmptyElement = reader.IsEmptyElement;
            int depth = reader.Depth;
            // Clears earlier values before reading, so attributes left out of the XML fall back to
            // defaults.
            UseGateway = DefaultUseGateway;
            GatewayServer = DefaultGatewayServer;
            GatewayIsCgmServer = Default_GatewayIsCgmServer;
            // With the nested settings dropped, the getter supplies a new empty ServerSettings
            // when the XML has no LocalServerSettings child.
            LocalServerSettings = null;
            reader.ReadStartElement();
            // For a self-closing element ReadStartElement has already consumed the whole node, so
            // there is nothing left to read or to close.
            if (isEmptyElement) return;

            // Runs while the reader is inside the outer element. Read is called only when the
            // reader is not already on an element, because Skip and the nested ReadXml leave it on
            // the following node, which may be the next sibling element. The loop ends on the
            // outer end tag, whose depth equals the saved depth.
            while ((reader.Depth > depth) && ((reader.NodeType == XmlNodeType.Element) || reader.Read()))
            {
                if (reader.NodeType != XmlNodeType.Element) continue;
                switch (reader.LocalName)
                {
                    case "mode":
                        {
                            // An absent or empty attribute keeps the default set above;
                            // XmlConvert.ToBoolean accepts true, false, 1 or 0 and throws
                            // FormatException on anything else.
                            string str = reader.GetAttribute("useGateway");
                            if (!string.IsNullOrEmpty(str)) UseGateway = XmlConvert.ToBoolean(str);

                            str = reader.GetAttribute("gatewayServer");
                            if (!string.IsNullOrEmpty(str)) GatewayServer = str;

                            str = reader.GetAttribute("gatewayIsCgmServer");
                            if (!string.IsNullOrEmpty(str)) GatewayIsCgmServer = XmlConvert.ToBoolean(str);

                            // Moves past the mode element and any content it has, so its children
                            // are never examined.
                            reader.Skip();
                            break;
                        }
                    case "LocalServerSettings":
                        {
                            // A fresh instance reads its own element, and the loop then continues
                            // from wherever that call leaves the reader; a second
                            // LocalServerSettings child replaces the first.
                            ServerSettings item = new ServerSettings();
                            ((IXmlSerializable)item).ReadXml(reader);
                            LocalServerSettings = item;
                            break;
                        }
                    default: reader.Skip(); break;
                }
            }

            // Closes the outer element only when the reader stands on an end tag.
            ntype = reader.MoveToContent();
            if (ntype == XmlNodeType.EndElement) reader.ReadEndElement();
        }
        /// <summary>
        /// Writes only the contents, since under the IXmlSerializable contract the caller writes
        /// the enclosing element. Each attribute appears only when its value differs from the
        /// default. For example, UseGateway true against a false default gives a mode element that
        /// carries just useGateway="true".
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            if ((UseGateway != DefaultUseGateway) ||
                (GatewayServer != DefaultGatewayServer) ||
                (GatewayIsCgmServer != Default_GatewayIsCgmServer))
            {
                writer.WriteStartElement("mode");
                if (UseGateway != DefaultUseGateway) writer.WriteAttributeString("useGateway", XmlConvert.ToString(UseGateway));
                if (GatewayServer != DefaultGatewayServer) writer.WriteAttributeString("gatewayServer", GatewayServer ?? string.Empty);
                if (GatewayIsCgmServer != Default_GatewayIsCgmServer) writer.WriteAttributeString("gatewayIsCgmServer", XmlConvert.ToString(GatewayIsCgmServer));
                writer.WriteEndElement();
            }

            // Nested settings are written only when they hold something, so a settings object left
            // at all defaults produces no child elements.
            if (!LocalServerSettings.IsEmpty)
            {
                writer.WriteStartElement("LocalServerSettings");
                ((IXmlSerializable)LocalServerSettings).WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// True exactly when WriteXml would write nothing: all three scalars equal their defaults
        /// and the nested settings report IsEmpty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (UseGateway == DefaultUseGateway) &&
                        (GatewayServer == DefaultGatewayServer) &&
                        (GatewayIsCgmServer == Default_GatewayIsCgmServer) &&
                        LocalServerSettings.IsEmpty;
            }
        }
        #endregion

        #region Serialization helpers
        public string ToXml()
        {
            Helpers.XmlPersistor<ClientCommunicationSettings> obj = new Helpers.XmlPersistor<ClientCommunicationSettings>(this);
            // The produced text starts directly with the root element, without an XML declaration.
            obj.OmitXmlDeclaration = true;

            return obj.ToXml();
        }
        public void FillFromXml(string xml)
        {
            // An empty string is rejected with the same ArgumentNullException as null, unlike
            // FromXml, which returns null for both.
            if (string.IsNullOrEmpty(xml)) throw new ArgumentNullException("xml");

            Helpers.XmlPersistor<ClientCommunicationSettings> obj = new Helpers.XmlPersistor<ClientCommunicationSettings>(this);
            obj.FromXml(xml);
        }
        public static ClientCommunicationSettings FromXml(string xml)
        {
            // Null or empty input gives null instead of an exception, so callers must check the
            // result.
            if (string.IsNullOrEmpty(xml)) return null;

            ClientCommunicationSettings result = new ClientCommunicationSettings();
            result.FillFromXml(xml);
            return result;
        }

        /// <summary>
        ///   Ziskani deep copy objektu
        /// </summary>
        /// <returns>Kopie objektu</returns>
        public ClientCommunicationSettings Clone()
        {
            // ReadXml stores explicit values for every setting, so the copy freezes the defaults
            // current at cloning time. If the shared defaults change later, an unset field in the
            // original follows them while the clone keeps the old values.
            return FromXml(ToXml());
        }
        #endregion

        #region Object overides
        /// <summary>
        /// Compares effective values, so a field left unset equals one explicitly set to the same
        /// default value.
        /// </summary>
        public override bool Equals(object obj)
        {
            ClientCommunicationSettings client = obj as ClientCommunicationSettings;
            if (client == null) return false;

            return (UseGateway == client.UseGateway) &&
                    (GatewayServer == client.GatewayServer) &&
                    (GatewayIsCgmServer == client.GatewayIsCgmServer) &&
                    LocalServerSettings.Equals(client.LocalServerSettings);
        }
        public override int GetHashCode()
        {
            // Combines the parts by XOR; bool hash codes are 1 for true and 0 for false.
            int res = UseGateway.GetHashCode();
            if (GatewayServer != null) res ^= GatewayServer.GetHashCode();
            res ^= GatewayIsCgmServer.GetHashCode();
            if (LocalServerSettings != null) res ^= LocalServerSettings.GetHashCode();

            return res;
        }
        #endregion
    }
}
