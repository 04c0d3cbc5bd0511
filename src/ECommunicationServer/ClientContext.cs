using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlTypes;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
using ECommunicationServer.Auth;
using ECommunicationServer.Certificates;
using ECommunicationServer.Commands;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Portal;
using ECommunicationServer.Portal.Client;
using ECommunicationServer.RequestProcessing;
using ECommunicationServer.Tasks;

namespace ECommunicationServer
{
    /// <summary>
    /// Client side executor of remote requests.
    /// </summary>
    public class ClientContext
    {
        private ClientCommunicationSettings _clientSettings;

        /// <summary>
        /// Initializes a new instance of <see cref="ClientContext"/> class.
        /// </summary>
        public ClientContext(ClientCommunicationSettings clientSettings, ICredentials credentials, string employee, string user)
        {
            if (clientSettings == null)
                throw new ArgumentNullException("clientSettings");

            // Assigned through the property, not the field, so that constructing a context also
            // updates the server settings cache.
            this.ClientSettings = clientSettings;
            this.Credentials = credentials;
            this.Employee = employee;
            this.User = user;
        }

        /// <summary>
        /// Gets or sets <see cref="ClientCommunicationSettings"/> that are used when communicating to the server.
        /// </summary>
        public ClientCommunicationSettings ClientSettings
        {
            get { return this._clientSettings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this._clientSettings = value;

                // Setting client settings also replaces the process-wide server settings cache
                // with the local server settings, without persisting them. A null
                // LocalServerSettings leaves the cache holding fresh default ServerSettings. Every
                // ClientContext in the process shares this one cache.
                ServerContext.SetServerSettings(value.LocalServerSettings, false);
            }
        }

        /// <summary>
        /// Gets or sets <see cref="ICredentials"/> that are used when communicating to the server.
        /// </summary>
        public ICredentials Credentials { get; set; }

        /// <summary>
        ///  Gets or sets name of employee that use the client when sending data to the server.
        /// </summary>
        public string Employee { get; set; }

        /// <summary>
        ///  Gets or sets name of logged VALVIVEX user that use the client.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        ///  Gets or sets value identifying the VALVIVEX server that should be used. 
        /// Note that <see cref="ECommunicationServer.Portal.Client.ValvivexServerProxy"/> must be used as proxy.
        /// 
        /// Needs to be specified both on client and server side.
        /// </summary>
        public string ValvivexServerName { get; set; }

        /// <summary>
        ///  Gets or sets value indicating the type of the AIS interface service offered by VALVIVEX server.
        /// 
        /// Needs to be specified both on client and server side.
        /// </summary>
        public string ValvivexServerAisType { get; set; }

        /// <summary>
        ///  Gets or sets URI of the AIS interface service offered by VALVIVEX server.
        /// 
        /// Needs to be specified both on client and server side.
        /// </summary>
        public string ValvivexServerAisUrl { get; set; }

        /// <summary>
        /// Optional. Overrides persistor that the server will use.
        /// 
        /// Allows for unit testing or for integrating with systems custom persistors.
        /// </summary>
        public static IEKontrolPersistor LocalPersistor
        {
            get { return ServerContext.Persistor; }
            set { ServerContext.Persistor = value; }
        }

        /// <summary>
        /// Gets or sets value indicating whether the local server uses test URLs of the B2B services.
        /// </summary>
        public static bool LocalServerUsesTestUrls
        {
            get { return ServerContext.UseTestUrls; }
            set { ServerContext.UseTestUrls = value; }
        }

        private static ClientDefaultsElement ClientDefaults
        {
            get { return Defaults.Instance.ClientDefaults; }
        }

        #region Remote Execution Entry Points

        /// <summary>
        /// Runs the delegate as a command and makes the values it captured visible locally
        /// afterwards.
        /// </summary>
        private void RemoteExecute(RemoteMethodInvoker method)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            var cmd = new UniversalCmd(method);

            UniversalCmd cmdResult = this.RemoteExecute(cmd);

            // The lambda writes its results into captured locals, which are fields of the
            // delegate's target object. After the call, every instance field of that object is
            // copied from the returned command's target onto the local one. This is how values set
            // while the command runs become visible to the caller. A static method has no target,
            // and nothing is copied.
            if (cmd.Action.Target != null)
            {
                FieldInfo[] fieldInfos = cmd.Action.Method.DeclaringType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                foreach (FieldInfo fi in fieldInfos)
                {
                    fi.SetValue(cmd.Action.Target, fi.GetValue(cmdResult.Action.Target));
                }
            }
        }

        /// <summary>
        /// Sends one command to the server through a freshly created proxy and returns the command
        /// object that comes back.
        /// </summary>
        private T RemoteExecute<T>(T target) where T : IRemoteExecutable
        {
            // Every command carries the employee, the user and this machine's name.
            var context = new CallContext { Employee = this.Employee, User = this.User, ComputerName = Environment.MachineName };
            CallResult result;

            IServer server = null;
            try
            {
                server = this.CreateProxy();
                result = server.Execute(target, context);
            }
            finally
            {
                // The proxy is disposed even when Execute throws. Proxies that are not IDisposable
                // are left alone.
                var disposable = server as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }

            // ServerContext.Execute returns the executed command itself, so the cast back to T
            // holds for results produced there.
            return (T)result.ReturnObject;
        }
        #endregion

        private IProxy CreateProxy()
        {
            // UseGateway decides between the remote and the local default proxy.
            return this.CreateProxy(this.ClientSettings.UseGateway);
        }

        private IProxy CreateProxy(bool remote)
        {
            var serverUrl = this.ClientSettings.GatewayServer;

            // identify as remote only if server url seems remote
            var isRemote = !string.IsNullOrEmpty(serverUrl) && Regex.IsMatch(serverUrl, @"^[a-z]+\://.*");

            string proxyName = null;
            if (remote)
            {
                if (this.ClientSettings.GatewayIsCgmServer)
                {
                    proxyName = "ValvivexServerProxy";
                }
                else
                {
                    if (isRemote)
                    {
                        if (serverUrl.EndsWith(".rem", StringComparison.OrdinalIgnoreCase))
                            proxyName = "RemotingProxy";
                        else if (serverUrl.EndsWith(".svc", StringComparison.OrdinalIgnoreCase))
                            proxyName = "WcfBfProxy";
                        else if (serverUrl.EndsWith("ecommunication-1", StringComparison.OrdinalIgnoreCase))
                            proxyName = "ValvivexServerProxy";
                    }
                }
            }

            // When remote is false no name was chosen above, so the local default always applies.
            if (string.IsNullOrWhiteSpace(proxyName))
                proxyName = (remote) ? ClientDefaults.DefaultRemoteProxy.Name : ClientDefaults.DefaultLocalProxy.Name;

            if (string.IsNullOrWhiteSpace(proxyName))
                throw new InvalidOperationException(string.Format("No proxy found for server '{0}'.", serverUrl));

            var proxySettings = ClientDefaults.Proxies.GetSpecificProxy(proxyName);
            if (proxySettings == null)
                throw new InvalidOperationException(string.Format("No proxy of name '{0}' was found.", proxyName));

            // Throws if the configured type cannot be loaded, rather than returning null.
            var proxyType = Type.GetType(proxySettings.Type, true);

            string serverAddress = null;
            // A URL with a scheme is used unchanged. Otherwise "{server}" in the configured proxy
            // URL is replaced by the gateway value, ignoring case. Without a configured URL the
            // address stays null.
            if (isRemote)
                serverAddress = serverUrl;
            else if (!string.IsNullOrWhiteSpace(proxySettings.Url))
                serverAddress = Regex.Replace(proxySettings.Url, @"\{server\}", serverUrl, RegexOptions.IgnoreCase);

            var proxyParameters = new Dictionary<string, string>();
            foreach (KeyValueConfigurationElement param in proxySettings.Settings)
            {
                // Later entries with the same key overwrite earlier ones.
                proxyParameters[param.Key] = param.Value;
            }

            // The Valvivex proxy ignores the address worked out above and uses the server name
            // instead. AisType and AisUrl overwrite any configured parameters of the same name.
            // All three values must be set on this context, otherwise creation fails before any
            // proxy exists.
            if (proxyType == typeof(ValvivexServerProxy))
            {
                if (string.IsNullOrWhiteSpace(this.ValvivexServerName))
                    throw new InvalidOperationException("No ValvivexServerName was specified.");

                if (string.IsNullOrWhiteSpace(this.ValvivexServerAisType))
                    throw new InvalidOperationException("No ValvivexServerAisType was specified.");

                if (string.IsNullOrWhiteSpace(this.ValvivexServerAisUrl))
                    throw new InvalidOperationException("No ValvivexServerAisUrl was specified.");

                serverAddress = this.ValvivexServerName;
                proxyParameters["AisType"] = this.ValvivexServerAisType;
                proxyParameters["AisUrl"] = this.ValvivexServerAisUrl;
            }

            // The configured type needs a public parameterless constructor and must implement
            // IProxy, otherwise creation or the cast throws.
            var proxy = (IProxy)Activator.CreateInstance(proxyType);
            proxy.Initialize(serverAddress, this.Credentials, proxyParameters);

            return proxy;
        }

        #region Test

        /// <summary>
        /// Connects to server to verify that it is available. Useful in troubleshooting.
        /// </summary>
        public string Test()
        {
            string test = null;
            // The text is set only if the command actually ran, and it reaches the caller through
            // the field copy in RemoteExecute. A failed call throws instead of returning null.
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    test = "Test OK";
                }));
            return test;
        }
        #endregion

        #region Authorization

        /// <summary>
        /// Checks if user is authorized (allowed) to do specific category of tasks on server.
        /// </summary>
        /// <param name="role">Category of tasks to check.</param>
        /// <returns>True if is authorized.</returns>
        public bool HasAuthorization(Role role)
        {
            bool result = false;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // Evaluated where the command executes, against the principal built there from
                    // the caller's identity.
                    result = ServerContext.HasAuthorization(u, role);
                }));
            return result;
        }

        /// <summary>
        /// Gets name of currently used windows identity on server.
        /// </summary>
        /// <returns>Name of windows identity.</returns>
        public string GetServerProcessWindowsIdentityName()
        {
            string user = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // Runs in the server process, so this is that process's identity, not the
                    // caller's.
                    using (var identity = WindowsIdentity.GetCurrent())
                    {
                        if (identity != null)
                            user = identity.Name;
                    }
                }));
            return user;
        }
        #endregion

        #region Service

        /// <summary>
        /// Gets name of currently used service. If server is running as e-KONTROL service, name of e-KONTROL service is returned. 
        /// </summary>
        /// <returns>Name of service. Null if not running as service.</returns>
        public string GetServerServiceName()
        {
            string serviceName = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    serviceName = ServerContext.GetCurrentServiceName();
                }));
            return serviceName;
        }
        #endregion

        #region Server Settings

        /// <summary>
        /// Gets server settings from persister.
        /// </summary>
        /// <returns>Settings loaded from persister.</returns>
        /// <remarks>Current version does not support input username.</remarks>
        public ServerSettings LoadServerSettings()
        {
            ServerSettings settings = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
            {
                settings = ServerContext.ServerSettings;
            }));
            return settings;
        }

        /// <summary>
        /// Saves server settings to persister.
        /// </summary>
        /// <param name="settings">Settings to save.</param>
        /// <remarks>Current version does not support input username.</remarks>
        public void SaveServerSettings(ServerSettings settings)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // Authorization is checked first, so a non-administrator neither persists nor
                    // changes the cached settings.
                    ServerContext.CheckAuthorization(u, Role.Administrator);
                    ServerContext.SetServerSettings(settings, true);
                }));
        }
        #endregion

        #region Local Server Settings

        /// <summary>
        /// Gets value indicating, if current settings are configured to use test urls.
        /// </summary>
        /// <returns>True if test urls should be used.</returns>
        public bool GetServerUsesTestUrls()
        {
            bool useTestUrls = false;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    useTestUrls = ServerContext.UseTestUrls;
                }));
            return useTestUrls;
        }
        #endregion

        #region Certificates

        /// <summary>
        /// Gets descriptors of certificates of client certificates installed in local store 
        /// and having private key. Those match the criteria specified by arguments.
        /// </summary>
        /// <param name="includeExpired">True to include expired certificates, False to exclude them.</param>
        /// <param name="includeWithoutPrivKey">True to include certificates that do not have private key, False to exclude them.</param>
        /// <param name="onlyForClientAuthentication">True to include only certificates fo client authentication, False to include all certificate.</param>
        /// <returns>Array of certificate descriptors.</returns>
        public CertificateDescriptor[] LoadServerCertificates(bool includeExpired, bool includeWithoutPrivKey, bool onlyForClientAuthentication)
        {
            CertificateDescriptor[] descriptors = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // Under LocalSystem the machine store is searched, otherwise the current
                    // user's store. A process running as a service also gets its service store
                    // merged in through Union.
                    if (ServerContext.IsRunningUnderLocalSystemAccount)
                        descriptors = CertificateDescriptor.LoadAllFromStore(CertStoreLocation.LocalMachine, includeExpired, includeWithoutPrivKey, onlyForClientAuthentication);
                    else
                        descriptors = CertificateDescriptor.LoadAllFromStore(CertStoreLocation.CurrentUser, includeExpired, includeWithoutPrivKey, onlyForClientAuthentication);

                    if (ServerContext.IsRunningAsService)
                    {
                        var additionalDescriptors = CertificateDescriptor.LoadAllFromStore(CertStoreLocation.CurrentService, includeExpired, includeWithoutPrivKey, onlyForClientAuthentication);
                        descriptors = CertificateDescriptor.Union(descriptors, additionalDescriptors);
                    }
                }));
            return descriptors;
        }

        /// <summary>
        /// Finds certificate in local certificate store by its issuer and serial number. 
        /// Certificate is searched only Personal (My) client certificates in store and it must have private key.
        /// </summary>
        /// <param name="issuer">Issuer of certificate to find.</param>
        /// <param name="serialNumber">Serial number of certificate to find.</param>
        /// <returns>Descriptor of certificate found or null if no such certificate exists.</returns>
        public CertificateDescriptor LoadServerCertificate(string issuer, string serialNumber)
        {
            // An empty issuer or serial number is rejected with ArgumentNullException as well.
            if (string.IsNullOrEmpty(issuer))
                throw new ArgumentNullException("issuer");

            if (string.IsNullOrEmpty(serialNumber))
                throw new ArgumentNullException("serialNumber");

            CertificateDescriptor descriptor = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    if (ServerContext.IsRunningUnderLocalSystemAccount)
                        descriptor = CertificateDescriptor.LoadFromStore(CertStoreLocation.LocalMachine, issuer, serialNumber);
                    else
                        descriptor = CertificateDescriptor.LoadFromStore(CertStoreLocation.CurrentUser, issuer, serialNumber);

                    // The service store is tried only when nothing was found or the certificate
                    // found has no private key. If the service store has no match, the first
                    // result is kept, whether or not it has a private key.
                    if (descriptor == null || !descriptor.HasPrivateKey)
                    {
                        if (ServerContext.IsRunningAsService)
                        {
                            var serviceDescriptor = CertificateDescriptor.LoadFromStore(CertStoreLocation.CurrentService, issuer, serialNumber);
                            if (serviceDescriptor != null)
                            {
                                descriptor = serviceDescriptor;
                            }
                        }
                    }
                }));
            return descriptor;
        }
        #endregion

        #region Cache History

        /// <summary>
        /// Loads from cache records history a list of records filtered by specified filter.
        /// What images were found in cache will not be included in query results.
        /// </summary>
        public CacheInfoRecord[] LoadCacheHistory(CacheFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            CacheInfoRecord[] result = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // Runs on the server side, so the persistor queried is the one configured
                    // there.
                    result = ServerContext.Persistor.LoadCacheInfoRecords(filter);
                }));
            return result;
        }

        /// <summary>
        /// Loads from cache records history a list of records filtered by specified filter.
        /// What images were found in cache information will be included in query results.
        /// </summary>
        public CacheRecord[] LoadCacheRecords(CacheFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            CacheRecord[] result = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    result = ServerContext.Persistor.LoadCacheRecords(filter);
                }));
            return result;
        }
        #endregion

        #region B2B Services

        #region stavPojisteniB2B
        
        /// <summary>
        /// Validates the request locally, then processes it where the command executes, under the
        /// caller's user name.
        /// </summary>
        public Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved Process_stavPojisteniB2B(Services.StavPojisteniWebReference.stavPojisteniB2B request, ServerSettings settingsOverride, bool bypassCacheSearch)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if (string.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");

            // Both the DateTime default and the OLE Automation zero date count as an unset date.
            if (request.kDatu == default(DateTime) || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");

            // Dates outside the SqlDateTime range are rejected before any remote call.
            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", string.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));

            Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved response = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // The non-short-circuit | evaluates both operands but gives the same result as
                    // ||. Overriding settings or bypassing the cache requires Administrator. Plain
                    // requests need only the User role, which ServerContext.Execute checks.
                    if (settingsOverride != null | bypassCacheSearch)
                        ServerContext.CheckAuthorization(u, Role.Administrator);

                    response = RequestProcessor.Process_stavPojisteniB2B(request, c, ServerContext.GetUserName(u), settingsOverride, bypassCacheSearch);
                }));
            return response;
        }
        #endregion

        #region stavSmlouvyICPICPPB2B

        public Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved Process_stavSmlouvyICPICPPB2B(Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BZadost request, ServerSettings settingsOverride, bool bypassCacheSearch)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // Valid values are 1 to 99999999, that is, at most eight digits.
            if(request.ICP_ICPP <= 0 || request.ICP_ICPP > 99999999)
                throw new ArgumentOutOfRangeException("ICP_ICPP", request.ICP_ICPP, "Argument is out of range of valid values.");

            if (request.kDatu == default(DateTime) || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");

            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", string.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));

            Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved response = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    if (settingsOverride != null | bypassCacheSearch)
                        ServerContext.CheckAuthorization(u, Role.Administrator);

                    response = RequestProcessor.Process_stavSmlouvyICPICPPB2B(request, c, ServerContext.GetUserName(u), settingsOverride, bypassCacheSearch);
                }));
            return response;
        }
        #endregion

        #region InfoRegPojKeKapitaci

        public Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse Process_InfoRegPojKeKapitaciB2B(Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistrace request, ServerSettings settingsOverride, bool bypassCacheSearch)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if (string.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");

            if (request.kDatu == default(DateTime) || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");

            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", string.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));

            Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse response = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    if (settingsOverride != null | bypassCacheSearch)
                        ServerContext.CheckAuthorization(u, Role.Administrator);

                    response = RequestProcessor.Process_InfoRegPojKeKapitaciB2B(request, c, ServerContext.GetUserName(u), settingsOverride, bypassCacheSearch);
                }));
            return response;
        }
        #endregion

        #region OvereniPoskytnutePece

        public Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp Process_OvereniPoskytnutePeceB2B(Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceTyp request, ServerSettings settingsOverride)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if (request.teloPozadavku == null)
                throw new ArgumentNullException("request.teloPozadavku");

            if (string.IsNullOrEmpty(request.teloPozadavku.cisloPojistence))
                throw new ArgumentNullException("request.teloPozadavku.cisloPojistence");

            // At least one code is required; an empty array is rejected the same way as null.
            if (request.teloPozadavku.kodyPece == null || request.teloPozadavku.kodyPece.Length < 1)
                throw new ArgumentNullException("request.teloPozadavku.kodyPece");

            Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp response = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // This service has no cache bypass, so only a settings override requires
                    // Administrator.
                    if (settingsOverride != null)
                        ServerContext.CheckAuthorization(u, Role.Administrator);

                    response = RequestProcessor.Process_OvereniPoskytnutePeceB2B(request, c, ServerContext.GetUserName(u), settingsOverride);
                }));
            return response;
        }
        #endregion

        #region RegistracePojistencePZS

        public Services.RegistracePojistenceWebReference.registracePojistenceResponse Process_RegistracePojistencePZSB2B(Services.RegistracePojistenceWebReference.registracePojistenceTyp request, ServerSettings settingsOverride, bool bypassCacheSearch)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if (string.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");

            // The date is optional here, and its range is checked only when kDatuSpecified is set.
            if (request.kDatuSpecified)
            {
                if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                    throw new ArgumentOutOfRangeException("request.kDatu", string.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));
            }

            Services.RegistracePojistenceWebReference.registracePojistenceResponse response = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    if (settingsOverride != null | bypassCacheSearch)
                        ServerContext.CheckAuthorization(u, Role.Administrator);

                    response = RequestProcessor.Process_RegistracePojistencePZSB2B(request, c, ServerContext.GetUserName(u), settingsOverride, bypassCacheSearch);
                }));
            return response;
        }
        #endregion

        #region ZiskejInfoOUcetu

        public Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2BOdpovedTyp Process_ZiskejInfoOUctuB2B(ServerSettings settingsOverride)
        {
            Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2BOdpovedTyp response = null;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    // Always requires Administrator, even when settingsOverride is null. The
                    // request object is created empty on the executing side.
                    ServerContext.CheckAuthorization(u, Role.Administrator);

                    response = RequestProcessor.Process_ZiskejInfoOUctuB2B(new Services.ZiskejInfoOUctuWebReference.ZiskejInfoOUctuB2BPozadavekTyp(), settingsOverride);
                }));
            return response;
        }
        #endregion

        #endregion

        #region Request/response tasks

        /// <summary>
        /// Executes tasks in parallel if client server optimization is allowed; otherwise in serial mode.
        /// Results of the tasks are copied back to the tasks passed in.
        /// </summary>
        /// <param name="tasks">Array of tasks to execute with client credentials.</param>
        public void ExecuteTasks(B2BTask[] tasks)
        {
            if (tasks == null)
                throw new ArgumentNullException("tasks");

            // An empty array returns without contacting the server.
            if (tasks.Length < 1)
                return;

            // Captured in the closure so that the field copy after the call can swap in the
            // returned array while the caller's reference stays untouched.
            var remoteTasks = tasks;
            this.RemoteExecute(new RemoteMethodInvoker((c, u) =>
                {
                    B2BTask.ExecuteMultipleParallel(remoteTasks, c, ServerContext.GetUserName(u));
                }));

            // The field copy in RemoteExecute may replace remoteTasks with the array returned by
            // the call. When the reference changed, results are copied back by index into the
            // caller's tasks. The returned array must therefore keep the same order and at least
            // the same length. When the reference is unchanged, the tasks were updated in place
            // and nothing is copied.
            if (remoteTasks != tasks)
            {
                for (int i = 0; i < tasks.Length; i++)
                {
                    tasks[i].CopyResultsFrom(remoteTasks[i]);
                }
            }
        }
        #endregion
    }
}
