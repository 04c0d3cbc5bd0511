/*
 * Loads the eKontrolDefaults configuration section once per process and exposes it as a tree of
 * typed elements for server and client defaults. Instance asks ConfigurationManager for the
 * section; if the config file lacks it, Instance builds one from the embedded Defaults.xml
 * resource instead. Each element class reads its XML attributes through the ConfigurationElement
 * indexer, where DefaultValue supplies the value when an attribute is absent. The section is
 * read-only, but the proxies collection opts out of that so it can be filled during
 * deserialization.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Net;

namespace ECommunicationServer.Configuration
{
    #region Defaults

    /// <summary>
    /// Encapsulates ECommunicationServer default settings.
    /// </summary>
    internal class Defaults : ConfigurationSection
    {
        /// <summary>
        /// Cached singleton; set once under _lockObj and returned by every later Instance call.
        /// </summary>
        private static Defaults _instance;
        private static object _lockObj = new Object();

        /// <summary>
        /// Private constructor.
        /// </summary>
        private Defaults()
        {
            InitializeDefault();
        }

        /// <summary>
        /// Sets the default values from the embedded Defaults.xml resource.
        /// </summary>
        protected override void InitializeDefault()
        {
            // The resource is looked up by the namespace of GetType() plus the file name, so
            // Defaults.xml must be embedded under this class's namespace; a missing resource
            // leaves s null and XmlReader.Create then throws.
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(GetType(), "Defaults.xml"))
            using (XmlReader reader = XmlReader.Create(s))
            {
                // make sure we start at the eKontrolDefaults element
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.LocalName == "eKontrolDefaults")
                        {
                            // Only the first eKontrolDefaults element is deserialized and the loop
                            // stops; if none is found, every property keeps its declared default.
                            DeserializeElement(reader, false);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the single instance of Defaults.
        /// </summary>
        public static Defaults Instance
        {
            get
            {
                // Unlocked fast path; after the first successful call this returns without taking
                // the lock.
                if (_instance == null)
                {
                    // thread safe
                    lock (_lockObj)
                    {
                        // make sure object wasn't created with another thread
                        // while current thread was acquiring a lock in the if block above
                        if (_instance == null)
                        {
                            // GetSection returns null when the config file declares no
                            // eKontrolDefaults section, which leads to the fallback below.
                            _instance = (Defaults)ConfigurationManager.GetSection("eKontrolDefaults");
                        }

                        // should never happen in practice as the section has been
                        // declared in the config file
                        if (_instance == null)
                        {
                            Debug.Assert(false, "eKontrolDefaults group is unavailable.");
                            // In release builds the assert is compiled out, and the section is
                            // built from the embedded resource through the private constructor.
                            _instance = new Defaults();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// The defaults section is always read-only.
        /// </summary>
        /// <returns></returns>
        public override bool IsReadOnly()
        {
            // With this returning true, assigning through the property setters below is refused by
            // ConfigurationElement with a ConfigurationErrorsException.
            return true;
        }

        /// <summary>
        /// Server defaults section
        /// </summary>
        [ConfigurationProperty("ServerDefaults")]
        public ServerDefaultsElement ServerDefaults
        {
            get { return (ServerDefaultsElement)this["ServerDefaults"]; }
            set { this["ServerDefaults"] = value; }
        }

        /// <summary>
        /// Client defaults section
        /// </summary>
        [ConfigurationProperty("ClientDefaults")]
        public ClientDefaultsElement ClientDefaults
        {
            get { return (ClientDefaultsElement)this["ClientDefaults"]; }
            set { this["ClientDefaults"] = value; }
        }
    }
    #endregion

    #region ServerDefaultsElement

    /// <summary>
    /// Groups the server-side elements; nested elements are created by the configuration system
    /// even when absent from the XML, so these getters return an element holding only its defaults.
    /// </summary>
    internal class ServerDefaultsElement : ConfigurationElement
    {

        [ConfigurationProperty("B2BServices")]
        public B2BServicesElement B2BServices
        {
            get { return (B2BServicesElement)this["B2BServices"]; }
            set { this["B2BServices"] = value; }
        }

        /// <summary>
        /// Server mode section 
        /// </summary>
        [ConfigurationProperty("mode")]
        public ServerModeElement Mode
        {
            get { return (ServerModeElement)this["mode"]; }
            set { this["mode"] = value; }
        }


        /// <summary>
        /// Cache section
        /// </summary>
        [ConfigurationProperty("cache")]
        public CacheElement Cache
        {
            get { return (CacheElement)this["cache"]; }
            set { this["cache"] = value; }
        }

        /// <summary>
        /// Authorization section
        /// </summary>
        [ConfigurationProperty("authorization")]
        public AuthorizationElement Authorization
        {
            get { return (AuthorizationElement)this["authorization"]; }
            set { this["authorization"] = value; }
        }
        /// <summary>
        /// Server Persistor section.
        /// </summary>
        [ConfigurationProperty("persistor")]
        public PersistorElement Persistor
        {
            get { return (PersistorElement)this["persistor"]; }
            set { this["persistor"] = value; }
        }
    }
    #endregion

    #region ServerModeElement

    internal class ServerModeElement : ConfigurationElement
    {
        [ConfigurationProperty("debug", DefaultValue = false)]
        public bool Debug
        {
            get { return (bool)this["debug"]; }
            set { this["debug"] = value; }
        }

        /// <summary>
        /// Defaults to 1 when the attribute is missing; no range is enforced here, so any int in
        /// the XML is accepted.
        /// </summary>
        [ConfigurationProperty("category", DefaultValue = 1)]
        public int Category
        {
            get { return (int)this["category"]; }
            set { this["category"] = value; }
        }
    }
    #endregion

    #region CacheElement

    internal class CacheElement : ConfigurationElement
    {
        /// <summary>
        /// Together with Units the default works out to 1 × Hours, one hour. ServerSettings takes
        /// Expiration and Units as its own defaults and writes a cache element to XML only when
        /// either value differs.
        /// </summary>
        [ConfigurationProperty("expiration", DefaultValue = 1)]
        public int Expiration
        {
            get { return (int)this["expiration"]; }
            set { this["expiration"] = value; }
        }

        /// <summary>
        /// The units attribute is parsed by name into TimeUnits; text that names no member fails
        /// deserialization of the section.
        /// </summary>
        [ConfigurationProperty("units", DefaultValue = TimeUnits.Hours)]
        public TimeUnits Units
        {
            get { return (TimeUnits)this["units"]; }
            set { this["units"] = value; }
        }
    }
    #endregion

    #region AuthorizationElement

    internal class AuthorizationElement : ConfigurationElement
    {

        /// <summary>
        /// Both attributes fall back to the literal string "*" when absent; this element passes the
        /// value through unparsed.
        /// </summary>
        [ConfigurationProperty("users", DefaultValue = "*")]
        public string Users
        {
            get { return (string)this["users"]; }
            set { this["users"] = value; }
        }

        [ConfigurationProperty("administrators", DefaultValue = "*")]
        public string Administrators
        {
            get { return (string)this["administrators"]; }
            set { this["administrators"] = value; }
        }
    }
    #endregion
    #region B2BServicesElement

    internal class B2BServicesElement : ConfigurationElement
    {
        [ConfigurationProperty("url")]
        public string URL
        {
            get { return (string)this["url"]; }
            set { this["url"] = value; }
        }

        [ConfigurationProperty("testUrl")]
        public string TestURL
        {
            get { return (string)this["testUrl"]; }
            set { this["testUrl"] = value; }
        }

        /// <summary>
        /// Timeout of a B2B call in seconds.
        /// </summary>
        [ConfigurationProperty("timeout", DefaultValue = 60)]
        public int Timeout
        {
            // 60 is the fallback when the attribute is missing; ServerSettings uses it as its
            // B2BServicesTimeout default and writes a timeout attribute only when the setting
            // differs from it.
            get { return (int)this["timeout"]; }
            set { this["timeout"] = value; }
        }
    }
    #endregion

    #region PersistorElement

    internal class PersistorElement : ConfigurationElement
    {
        /// <summary>
        /// Assembly qualified name of the <see cref="ECommunicationServer.Persistence.IEKontrolPersistor"/> implementation.
        /// </summary>
        [ConfigurationProperty("type")]
        public string Type
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        [ConfigurationProperty("connectionString")]
        public string ConnectionString
        {
            get { return (string)this["connectionString"]; }
            set { this["connectionString"] = value; }
        }
    }
    #endregion

    #region TrustedHttpsCertificateElement

    internal class TrustedHttpsCertificateElement : ConfigurationElement
    {
        /// <summary>
        /// IsRequired makes an element without a Digest attribute fail deserialization instead of
        /// yielding a default.
        /// </summary>
        [ConfigurationProperty("Digest", IsRequired = true)]
        public string Digest
        {
            get { return (string)this["Digest"]; }
            set { this["Digest"] = value; }
        }
    }
    #endregion
    #region ClientDefaultsElement

    internal class ClientDefaultsElement : ConfigurationElement
    {
        /// <summary>
        /// Client proxies section
        /// </summary>
        [ConfigurationProperty("proxies")]
        [ConfigurationCollection(typeof(ProxyElement))]
        public ProxiesElement Proxies
        {
            // There is no setter: the collection instance belongs to this element, and proxies are
            // added to it while deserializing, each as an "add" child, since
            // ConfigurationCollection sets no other item name.
            get { return (ProxiesElement)(this["proxies"]); }
        }

        [ConfigurationProperty("gateway")]
        public GatewayElement Gateway
        {
            get { return (GatewayElement)this["gateway"]; }
            set { this["gateway"] = value; }
        }

        [ConfigurationProperty("defaultLocalProxy")]
        public DefaultProxyElement DefaultLocalProxy
        {
            get { return (DefaultProxyElement)this["defaultLocalProxy"]; }
            set { this["defaultLocalProxy"] = value; }
        }

        [ConfigurationProperty("defaultRemoteProxy")]
        public DefaultProxyElement DefaultRemoteProxy
        {
            get { return (DefaultProxyElement)this["defaultRemoteProxy"]; }
            set { this["defaultRemoteProxy"] = value; }
        }
    }
    #endregion

    #region ProxiesElement

    internal class ProxiesElement : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new ProxyElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Proxies are keyed by Name, the property ProxyElement marks with IsKey.
            return ((ProxyElement)(element)).Name;
        }

        /// <summary>
        /// The proxies are added while the read-only <see cref="Defaults"/> section is deserialized;
        /// Mono makes the collection read-only as soon as that section creates it.
        /// </summary>
        public override bool IsReadOnly()
        {
            // Because of this override, the collection stays writable even though the enclosing
            // Defaults section reports read-only.
            return false;
        }

        public ProxyElement GetSpecificProxy(string name)
        {
            // An empty name is rejected with ArgumentNullException as well, not only null.
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // Linear scan in collection order using case-sensitive ordinal comparison; the first
            // match wins, and null is returned when no proxy has that name, e.g.
            // GetSpecificProxy("x") on an empty collection.
            foreach (ProxyElement e in this)
            {
                if (e.Name == name)
                {
                    return e;
                }
            }

            return null;
        }
    }

    #endregion

    #region ProxyElement

    internal class ProxyElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// Assembly qualified name of the proxy type.
        /// </summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string Type
        {
            // Required as well; this class only stores the type name and does not resolve it.
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }

        /// <summary>
        /// Address of the server; {server} is replaced with the gateway server.
        /// </summary>
        [ConfigurationProperty("url")]
        public string Url
        {
            get { return (string)this["url"]; }
            set { this["url"] = value; }
        }

        [ConfigurationProperty("settings")]
        public KeyValueConfigurationCollection Settings
        {
            // No setter: the nested settings element is filled as a key/value collection while the
            // section is read.
            get { return (KeyValueConfigurationCollection)this["settings"]; }
        }
    }
    #endregion

    #region DefaultProxyElement

    /// <summary>
    /// Carries only a proxy name, which can be matched against Proxies with GetSpecificProxy.
    /// </summary>
    internal class DefaultProxyElement : ConfigurationElement
    {
        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }
    }
    #endregion

    #region GatewayElement

    internal class GatewayElement : ConfigurationElement
    {
        /// <summary>
        /// Off unless the XML sets it to true; GatewayServer has no default.
        /// </summary>
        [ConfigurationProperty("useGateway", DefaultValue = false)]
        public bool UseGateway
        {
            get { return (bool)this["useGateway"]; }
            set { this["useGateway"] = value; }
        }

        [ConfigurationProperty("gatewayServer")]
        public string GatewayServer
        {
            get { return (string)this["gatewayServer"]; }
            set { this["gatewayServer"] = value; }
        }

        /// <summary>
        /// Unlike useGateway, this flag defaults to true when the attribute is absent.
        /// </summary>
        [ConfigurationProperty("gatewayIsCgmServer", DefaultValue = true)]
        public bool GatewayIsCgmServer
        {
            get { return (bool)this["gatewayIsCgmServer"]; }
            set { this["gatewayIsCgmServer"] = value; }
        }
    }
    #endregion
}
