/*
 * Starts the program's hosts once on ports 8760 to 8763 and checks that three client proxies reach
 * them. Through each proxy, a test call and a B2B request give the same answer as an in-process
 * context, and a batch of tasks comes back with per-task results. HostSettings derives all four
 * host URLs from one base port, Remote points a client context at one proxy, and OpenGateway opens
 * the gateway that the third proxy looks servers up through. A second set of hosts, based at 8770,
 * is opened only inside an application domain whose configuration grants Administrator to nobody,
 * so refusals are tested without the shared hosts. The WCF host is also called with a typed
 * channel and with a hand-written SOAP envelope.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.ServiceModel;
using ECommunicationServer.Configuration;
using ECommunicationServer.Portal;
using ECommunicationServer.Portal.Hosts;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Tasks;
using ECommunicationServerService;
using GatewayServer;
using VALVIVEX.Tools.Exceptions;
using Xunit;

namespace ECommunicationServer.Tests
{
    /// <summary>
    /// The service program's hosts opened as the program opens them, reached through each remote
    /// proxy and over SOAP.
    /// </summary>
    public class RemoteTests
    {
        /// <summary>
        /// Each base takes four consecutive ports, so 8760 to 8763 and 8770 to 8773 never overlap;
        /// the unreachable test builds clients on base 8768, whose ports 8769 and 8771 the shared
        /// hosts do not use.
        /// </summary>
        const int MainPorts = 8760, RestrictedPorts = 8770;
        /// <summary>
        /// Static, so the hosts open once per application domain and all tests of the class share
        /// them; nothing here closes them, so they stay open until the domain ends.
        /// </summary>
        static ServerHosts _hosts;

        /// <summary>
        /// Example: base 8760 gives WcfHost on 8760, WcfBf on 8761, the third host on 8762 and
        /// remoting on tcp 8763. Remote and OpenGateway rely on these same offsets.
        /// </summary>
        static NameValueCollection HostSettings(int port)
        {
            return new NameValueCollection
            {
                { "WcfHostUrl", "http://127.0.0.1:" + port + "/ECommunicationServer/WcfHost.svc" },
                { "WcfBfHostUrl", "http://127.0.0.1:" + (port + 1) + "/ECommunicationServer.svc" },
                { "CgmServerHostUrl", "http://127.0.0.1:" + (port + 2) + "/ecommunication-1" },
                { "RemotingHostUrl", "tcp://127.0.0.1:" + (port + 3) + "/ECommunicationServer.rem" },
            };
        }

        /// <summary>
        /// The gateway's own URL is on the fixed port 8744 whatever the base, so only one gateway
        /// can be open at a time; callers dispose it with using. Its ServerPort is base+2, the port
        /// of the third host URL, and its AisUrl is the value that Remote passes by default.
        /// </summary>
        static ServiceHost OpenGateway(int port)
        {
            return GatewayStandIn.Open(new NameValueCollection
            {
                { "Url", "http://127.0.0.1:8744/Auth" }, { "AisType", "eKontrol" }, { "AisUrl", "ais://practice" },
                { "ServerName", "127.0.0.1" }, { "ServerPort", (port + 2).ToString() }, { "AisDbId", Guid.NewGuid().ToString() },
            });
        }

        /// <summary>
        /// WcfBfProxy and RemotingProxy get GatewayServer set to the matching host URL. The third
        /// proxy gets null and GatewayIsCgmServer, and instead finds the server by name, AIS type
        /// and AIS URL through the gateway. The B2B service is started only for MainPorts; for any
        /// other base the context is built without starting it.
        /// </summary>
        static ClientContext Remote(string proxy, int port, string aisUrl = "ais://practice", string server = "127.0.0.1")
        {
            var context = TestEnvironment.NewContext(startStandIn: port == MainPorts);
            var settings = context.ClientSettings;
            settings.UseGateway = true;
            settings.GatewayIsCgmServer = proxy == "ValvivexServerProxy";
            // Example for base 8768: WcfBfProxy gets port 8769 and RemotingProxy gets tcp port
            // 8771, which are the URLs the unreachable test expects in its error messages.
            settings.GatewayServer = proxy == "WcfBfProxy" ? HostSettings(port)["WcfBfHostUrl"] : proxy == "RemotingProxy" ? HostSettings(port)["RemotingHostUrl"] : null;
            context.ClientSettings = settings;
            context.ValvivexServerName = server;
            context.ValvivexServerAisType = "eKontrol";
            context.ValvivexServerAisUrl = aisUrl;
            return context;
        }

        /// <summary>
        /// Fixed insurance number and date, so the in-process and remote answers can be compared
        /// field by field.
        /// </summary>
        static stavPojisteniB2B Request()
        {
            return new stavPojisteniB2B { cisloPojistence = "7001010001", kDatu = new DateTime(2020, 4, 1) };
        }

        public RemoteTests()
        {
            // xUnit constructs the class once per test, so this null check keeps the hosts from
            // being opened again after the first test.
            if (_hosts == null)
                _hosts = ServerHosts.Open(HostSettings(MainPorts));
        }

        [Theory]
        [InlineData("WcfBfProxy")]
        [InlineData("RemotingProxy")]
        [InlineData("ValvivexServerProxy")]
        public void RemoteProxyAnswersAsInProcess(string proxy)
        {
            // The third proxy can only reach the hosts while this gateway is open. Disposing it
            // afterwards lets the unreachable test check that proxy with no gateway.
            using (var gateway = OpenGateway(MainPorts))
            {
                var remote = Remote(proxy, MainPorts);
                Assert.Equal("Test OK", remote.Test());
                var local = TestEnvironment.NewContext().Process_stavPojisteniB2B(Request(), null, true);
                var answer = Remote(proxy, MainPorts).Process_stavPojisteniB2B(Request(), null, true);
                Assert.Equal(local.stavVyrizeniPozadavku, answer.stavVyrizeniPozadavku);
                Assert.Equal(local.stavPojisteni.nazevPojistovny, answer.stavPojisteni.nazevPojistovny);

                // The second task carries a blank insurance number, so it is expected to fail. The
                // assertions show that ExecuteTasks records an Error on that task instead of
                // throwing, and still fills the first task's Response.
                var tasks = new B2BTask[] { new stavPojisteniB2BTask(Request()), new RegistracePojistencePZSB2BTask(new registracePojistenceTyp { cisloPojistence = " " }) };
                Remote(proxy, MainPorts).ExecuteTasks(tasks);
                // The response is read from the same task object that was passed in, so the result
                // must reach the caller's tasks even when the call goes through a remote proxy.
                Assert.Equal("111", ((stavPojisteniB2BTask)tasks[0]).Response.stavPojisteni.kodPojistovny);
                Assert.Null(tasks[0].Error);
                Assert.NotNull(tasks[1].Error);
            }
        }

        [Fact]
        public void UnreachableServersGiveTheProxysError()
        {
            // With base 8768 no host answers at the derived URLs, so each of the first two proxies
            // must throw UserException with the not-found message naming the URL it tried.
            Assert.Equal(string.Format(Properties.Resources.SERVER_0_NOT_FOUND, "http://127.0.0.1:8769/ECommunicationServer.svc"),
                Assert.Throws<UserException>(() => Remote("WcfBfProxy", 8768).Test()).Message);
            Assert.Equal(string.Format(Properties.Resources.SERVER_0_NOT_FOUND, "tcp://127.0.0.1:8771/ECommunicationServer.rem"),
                Assert.Throws<UserException>(() => Remote("RemotingProxy", 8768).Test()).Message);
            // With no gateway open, the third proxy fails with the server-name message. With the
            // gateway open but an AIS URL the gateway was not given, it fails with the same
            // message.
            Assert.Equal(string.Format(Properties.Resources.VALVIVEX_SERVER_0_NOT_FOUND, "127.0.0.1"),
                Assert.Throws<UserException>(() => Remote("ValvivexServerProxy", MainPorts).Test()).Message);
            using (OpenGateway(MainPorts))
            {
                Assert.Equal(string.Format(Properties.Resources.VALVIVEX_SERVER_0_NOT_FOUND, "127.0.0.1"),
                    Assert.Throws<UserException>(() => Remote("ValvivexServerProxy", MainPorts, "ais://unknown").Test()).Message);
            }
        }

        [Fact]
        public void AdministratorCallOfPlainUserIsRefusedThroughEachProxy()
        {
            // There is one entry per proxy, in loop order; each must surface the server's refusal
            // as UserUnauthorizedAccessException on the client side.
            Assert.Equal("UserUnauthorizedAccessException,UserUnauthorizedAccessException,UserUnauthorizedAccessException",
                TestEnvironment.RunAsNonAdministrator(SaveSettingsThroughEachProxy));
        }

        /// <summary>
        /// Runs inside the non-administrator domain, so its statics are fresh and the hosts opened
        /// here read the restricted configuration. Using base 8770 keeps them off the ports of the
        /// shared hosts in the main domain. "none" marks a call that was not refused; the joined
        /// list goes back through the domain's data because the callback returns nothing.
        /// </summary>
        static void SaveSettingsThroughEachProxy()
        {
            var results = new System.Collections.Generic.List<string>();
            using (ServerHosts.Open(HostSettings(RestrictedPorts)))
            using (OpenGateway(RestrictedPorts))
            {
                foreach (string proxy in new[] { "WcfBfProxy", "RemotingProxy", "ValvivexServerProxy" })
                {
                    try { Remote(proxy, RestrictedPorts).SaveServerSettings(new ServerSettings()); results.Add("none"); }
                    catch (Exception e) { results.Add(e.GetType().Name); }
                }
            }
            AppDomain.CurrentDomain.SetData("result", string.Join(",", results));
        }

        [Fact]
        public void WcfHostOverSoap()
        {
            var url = HostSettings(MainPorts)["WcfHostUrl"];
            // Called only for its effects: it starts the B2B service and installs a fresh sample
            // LocalPersistor. The returned context is not used.
            TestEnvironment.NewContext();
            var factory = new ChannelFactory<IWcfHost>(new BasicHttpBinding(), new EndpointAddress(url));
            var host = factory.CreateChannel();
            var context = new CallContextWrapper(new CallContext { Employee = "MUDr. Test" });

            var settings = TestEnvironment.Settings();
            settings.B2BServicesTimeout = 33;
            // A timeout of 33 differs from the defaults, so the equality after loading shows that
            // the saved value came back through the host.
            host.SaveServerSettings(context, new ServerSettingsWrapper(settings));
            Assert.Equal(settings, host.LoadServerSettings(context).InnerSettings);

            // A null call context must be refused with a fault whose message mentions "context".
            var refused = Assert.ThrowsAny<FaultException>(() => host.LoadServerSettings(null));
            Assert.Contains("context", refused.Message);

            // This raw POST bypasses the typed channel. It shows that the host accepts a
            // hand-built envelope with an unqualified Employee element and a plain date string,
            // and that it answers with the insurer code 111 seen in the proxy test.
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers["SOAPAction"] = "\"http://cz.vendor.example/IWcfHost/Process_stavPojisteniB2B\"";
            using (var writer = new StreamWriter(request.GetRequestStream()))
                writer.Write("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><Process_stavPojisteniB2B xmlns=\"http://cz.vendor.example/\">"
                    + "<context><Employee xmlns=\"\">MUDr. Test</Employee></context><cisloPojistence>7001010001</cisloPojistence><kDatu>2020-04-02</kDatu>"
                    + "</Process_stavPojisteniB2B></s:Body></s:Envelope>");
            string response;
            using (var reader = new StreamReader(request.GetResponse().GetResponseStream()))
                response = reader.ReadToEnd();
            Assert.Contains("<kodPojistovny>111</kodPojistovny>", response);
            factory.Close();
        }
    }
}
