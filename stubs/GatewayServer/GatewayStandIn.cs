// Stand-in for the vendor's application server (the gateway server): a WCF service of the IAuth
// contract that answers AisGetInfoByUrl, the one member this project calls, from its own settings.
// The other members are not part of the stand-in.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ECommunicationServer.Portal.Client.VALVIVEX.servercore;

namespace GatewayServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class GatewayStandIn : IAuth
    {
        readonly NameValueCollection _settings;

        public GatewayStandIn(NameValueCollection settings)
        {
            _settings = settings;
        }

        /// <summary>Serves the stand-in at the address of the settings' Url.</summary>
        public static ServiceHost Open(NameValueCollection settings)
        {
            var host = new ServiceHost(new GatewayStandIn(settings));
            host.AddServiceEndpoint(typeof(IAuth), new BasicHttpBinding(), settings["Url"]);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            var host = Open(ConfigurationManager.AppSettings);
            Console.WriteLine("Gateway stand-in listening on " + ConfigurationManager.AppSettings["Url"]);
            Console.Out.Flush();
            new ManualResetEvent(false).WaitOne();
            host.Close();
        }

        public bool AisGetInfoByUrl(out XmlElement AisManifest, out string ServerName, out string ServerPort, out Guid AisDbId, string AisType, string AisUrl)
        {
            AisManifest = null;
            bool known = AisType == _settings["AisType"] && AisUrl == _settings["AisUrl"];
            ServerName = known ? _settings["ServerName"] : null;
            ServerPort = known ? _settings["ServerPort"] : null;
            AisDbId = known ? new Guid(_settings["AisDbId"]) : Guid.Empty;
            return known;
        }

        public string GetCert(out int ServerPort) { throw new NotSupportedException(); }
        public AuthResult LdapLogin(out AuthInfo AuthInfo, string Username, string PasswordEnc) { throw new NotSupportedException(); }
        public void Logout() { throw new NotSupportedException(); }
        public LookupResult LdapLookup(out AuthInfo AuthInfo, Guid Guid) { throw new NotSupportedException(); }
        public LookupAllResult LdapList(out AuthInfo[] AuthInfos, string Filter, AuthInfo FirstAuthInfo, Direction Direction, int Count, int MaxDocumentAge) { throw new NotSupportedException(); }
        public void AisStart(Guid dbId, string serial, string key, string[] productCode) { throw new NotSupportedException(); }
        public Guid AisSubscribe(out XmlElement AisManifest, string AisType, string AisUrl, string Certificate) { throw new NotSupportedException(); }
        public XmlElement AisInitModule(Guid DbId, string ModuleName, int ModuleVersion) { throw new NotSupportedException(); }
        public XmlElement AisBackupGetManifest() { throw new NotSupportedException(); }
        public void AisBackupInit(Guid JobId, string TargetArchive) { throw new NotSupportedException(); }
        public void AisBackupCancel(Guid JobId) { throw new NotSupportedException(); }
        public bool? AisBackupGetStatus(out string progress, Guid JobId) { throw new NotSupportedException(); }
    }
}
