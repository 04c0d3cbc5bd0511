using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using B2BServices;
using CGM.Tools.Certificates;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence.Sample;

namespace ECommunicationServer.Tests
{
    /// <summary>
    /// The B2B stand-in at the address of the test config, the client certificate made by
    /// tests/make-certificate.sh, and client contexts that run the server in-process.
    /// </summary>
    static class TestEnvironment
    {
        public const string StandInPrefix = "http://127.0.0.1:8750/";
        static B2BServiceStandIn _standIn;

        public static B2BServiceStandIn StandIn
        {
            get { return _standIn ?? (_standIn = StartStandIn()); }
        }

        public static B2BServiceStandIn StartStandIn()
        {
            return _standIn = new B2BServiceStandIn(StandInPrefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
        }

        public static X509Certificate2 Certificate
        {
            get
            {
                var store = new X509Store(StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                try { return store.Certificates.Cast<X509Certificate2>().Single(C => C.Subject == "CN=eKontrol Test Client"); }
                finally { store.Close(); }
            }
        }

        public static ServerSettings Settings(CertificateInfo certificate = null)
        {
            var cert = Certificate;
            return new ServerSettings { AuthenticationCertificateInfo = certificate ?? new CertificateInfo(cert.Issuer, cert.SerialNumber) };
        }

        /// <summary>
        /// Runs the callback in a new application domain whose configuration grants the
        /// Administrator role to nobody; returns what the callback left in the domain's "result".
        /// </summary>
        public static object RunAsNonAdministrator(CrossAppDomainDelegate callback)
        {
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "non-administrator.config");
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("administrators=\"*\"", "administrators=\"nobody\""));
            var domain = AppDomain.CreateDomain("non-administrator", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                domain.DoCallBack(callback);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>A client running the server in-process over a fresh sample persistor.</summary>
        public static ClientContext NewContext(ServerSettings settings = null, bool startStandIn = true)
        {
            if (startStandIn)
                GC.KeepAlive(StandIn);
            var persistor = new SamplePersistor();
            persistor.Initialize(null);
            ClientContext.LocalPersistor = persistor;
            var clientSettings = new ClientCommunicationSettings { LocalServerSettings = settings ?? Settings() };
            return new ClientContext(clientSettings, null, "MUDr. Test", "tester");
        }
    }
}
