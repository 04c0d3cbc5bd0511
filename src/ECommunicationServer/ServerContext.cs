using System;
using System.Configuration;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Security.Principal;
using ECommunicationServer.Auth;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Portal;
using ECommunicationServer.Properties;
using ECommunicationServer.RequestProcessing;

namespace ECommunicationServer
{
    /// <summary>
    /// Local executor of the remote requests.
    /// </summary>
    internal static class ServerContext
    {
        /// <summary>
        /// One lock guards the lazy creation of both the settings and the persistor.
        /// </summary>
        private static object _lockObject = new object();

        private static ServerSettings _serverSettings = null;

        private static IEKontrolPersistor _persistor = null;
        private static bool? _useTestUrls = null;

        private static ServerDefaultsElement ServerDefaults
        {
            get { return Defaults.Instance.ServerDefaults; }
        }

        #region Settings

        /// <summary>
        /// Gets server settings from persister.
        /// </summary>
        /// <returns>Settings loaded from persister.</returns>
        /// <remarks>Current version does not support input username.</remarks>
        internal static ServerSettings ServerSettings
        {
            get
            {
                // Double-checked lazy load from the persistor. Null or empty XML yields default
                // settings.
                if (_serverSettings == null)
                {
                    lock (_lockObject)
                    {
                        if (_serverSettings == null)
                        {
                            string xml = Persistor.LoadServerSettingsXml();

                            if (string.IsNullOrEmpty(xml))
                                _serverSettings = new ServerSettings();
                            else
                                _serverSettings = ServerSettings.FromXml(xml);
                        }
                    }
                }

                return _serverSettings;
            }
        }

        /// <summary>
        /// Sets server settings to local static cache.
        /// </summary>
        /// <param name="settings">Settings to set.</param>
        /// <remarks>Current version does not support input username.</remarks>
        internal static void SetServerSettings(ServerSettings settings, bool persist)
        {
            // Null is replaced by defaults, so the cache never holds null after this call.
            if (settings == null)
                settings = new ServerSettings();

            // Saved before the cache is updated, so a failing save leaves the previous settings
            // cached.
            if (persist)
                Persistor.SaveServerSettingsXml(settings.ToXml());

            _serverSettings = settings;
        }

        /// <summary>
        /// Optional. Overrides persistor that the server will use.
        /// 
        /// Allows for unit testing or for integrating with systems custom persistors.
        /// </summary>
        internal static IEKontrolPersistor Persistor
        {
            get
            {
                if (_persistor == null)
                {
                    // Configuration is read before locking; only the creation itself is
                    // serialized.
                    var defaults = ServerDefaults;

                    lock (_lockObject)
                    {
                        if (_persistor == null)
                        {
                            _persistor = CreatePersistor(defaults.Persistor.Type, defaults.Persistor.ConnectionString);
                        }
                    }
                }

                return _persistor;
            }
            // An assigned persistor replaces any lazily created one. Null is rejected, so the
            // getter never hands out null.
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                _persistor = value;
            }
        }
        
        private static IEKontrolPersistor CreatePersistor(string assemblyQualifiedName, string connectionString)
        {
            if (string.IsNullOrEmpty(assemblyQualifiedName))
                throw new ConfigurationErrorsException("No persistor is defined in configuration.");

            // The type must load, implement IEKontrolPersistor and have a public parameterless
            // constructor. It is initialized before being returned and cached.
            var persistor = (IEKontrolPersistor)Activator.CreateInstance(Type.GetType(assemblyQualifiedName, true));
            persistor.Initialize(connectionString);

            return persistor;
        }
        #endregion

        #region Mode

        /// <summary>
        /// Gets a value indicating if server process is running under LocalSystem account.
        /// </summary>
        /// <returns>True if server process is running under LocalSystem account, false otherwise.</returns>
        internal static bool IsRunningUnderLocalSystemAccount
        {
            get
            {
                // Outside Windows NT the check is skipped and false is returned.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;

                var wi = WindowsIdentity.GetCurrent();
                return wi != null && wi.User != null && wi.User.IsWellKnown(WellKnownSidType.LocalSystemSid);
            }
        }

        /// <summary>
        /// Gets a value indicating if server process is running as service.
        /// </summary>
        internal static bool IsRunningAsService
        {
            // Any process without an interactive user session counts as a service here.
            get { return !Environment.UserInteractive; }
        }

        /// <summary>
        /// Gets a value indicating if server runs in debug mode. 
        /// Test URLs of the B2B services are then used unless set otherwise.
        /// </summary>
        internal static bool IsDebugMode
        {
            get { return ServerDefaults.Mode.Debug; }
        }

        internal static bool UseTestUrls
        {
            // An explicitly set value wins. Until one is set, test URLs follow the configured
            // debug mode.
            get { return (_useTestUrls != null) ? (bool)_useTestUrls : IsDebugMode; }
            set { _useTestUrls = value; }
        }

        internal static string GetURL(bool test)
        {
            var urls = ServerDefaults.B2BServices;
            return test ? urls.TestURL : urls.URL;
        }

        internal static int CustomerCategory
        {
            get { return ServerDefaults.Mode.Category; }
        }
        #endregion

        #region Authorization

        internal static string AllowedUsers
        {
            get { return ServerDefaults.Authorization.Users; }
        }

        internal static string AllowedAdministrators
        {
            get { return ServerDefaults.Authorization.Administrators; }
        }
        #endregion

        #region Execute

        /// <summary>
        /// Locally executes a command on the server.
        /// </summary>
        /// <param name="obj">Object that represents command to execute.</param>
        /// <param name="context">Context in which the command is being executed, i.e. who is the employee, which computer executes the command.</param>
        /// <param name="identity">VALVIVEX login identity.</param>
        /// <returns>Result of execution.</returns>
        public static CallResult Execute(IRemoteExecutable obj, CallContext context, IIdentity identity)
        {
            // A null identity becomes an anonymous generic identity. Every command needs at least
            // the User role before it runs.
            var user = AuthorizeUser(identity);
            CheckAuthorization(user, Role.User);

            obj.Execute(context, user);

            // The executed command itself is returned, carrying the state it changed back to the
            // caller.
            return new CallResult { ReturnObject = obj };
        }
        #endregion

        /// <summary>
        /// Authorizes user based on identity.
        /// </summary>
        /// <param name="identity">User's identity.</param>
        /// <returns>User's principal that contains all the identity's roles.</returns>
        public static IPrincipal AuthorizeUser(IIdentity identity)
        {
            if (identity == null)
                identity = new GenericIdentity(string.Empty);

            return AuthHelper.AuthorizeUser(identity, AllowedUsers, AllowedAdministrators);
        }

        /// <summary>
        /// Determines if user has specific VALVIVEX role. If user is null exception is throued.
        /// </summary>
        /// <param name="user">User to check.</param>
        /// <param name="role">Role to check.</param>
        /// <returns>True is authorized - has required role.</returns>
        public static bool HasAuthorization(IPrincipal user, Role role)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            // Roles are matched by their enum name.
            return user.IsInRole(role.ToString());
        }

        /// <summary>
        /// Ensures user has required role. Otherwise exception is thrown.
        /// </summary>
        /// <param name="user">User to check.</param>
        /// <param name="role">Role required.</param>
        /// <remarks>User is checked using <see cref="IIdentity.IsAuthenticated"/> to determine whether user was authenticated in case of
        /// building exception message.</remarks>
        public static void CheckAuthorization(IPrincipal user, Role role)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            if (!user.IsInRole(role.ToString()))
            {
                // Unauthenticated users are reported under the resource text for anonymous users.
                var name = (user.Identity.IsAuthenticated) ? user.Identity.Name : Resources.ANONYMOUS_USER;
                var roleName = AuthHelper.TranslateRole(role);
                throw new UserUnauthorizedAccessException(string.Format(Resources.UNAUTHORIZED_ACCESS_USER_0_ROLE_1, name, roleName));
            }
        }

        /// <summary>
        /// Gets name from principal.
        /// </summary>
        /// <param name="principal">Principal to get name from. May be null.</param>
        /// <returns>Name from principal or null if principal or its identity is null.</returns>
        public static string GetUserName(IPrincipal principal)
        {
            if (principal != null && principal.Identity != null)
                return principal.Identity.Name;

            return null;
        }

        /// <summary>
        /// Gets service name of process currently executed.
        /// </summary>
        public static string GetCurrentServiceName()
        {
            string serviceName = null;
            // Outside Windows NT null is returned without querying WMI.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return serviceName;

            int id = Process.GetCurrentProcess().Id;
            // Looks up the WMI service entry whose process id is this process. Only the first
            // match is used, and no match gives null.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Service where ProcessId = " + id.ToString()))
            {
                using (var collection = searcher.Get())
                {
                    using (var enumerator = collection.GetEnumerator())
                    {
                        if (enumerator.MoveNext())
                        {
                            using (var service = enumerator.Current)
                            {
                                serviceName = service["Name"].ToString();
                            }
                        }
                    }
                }
            }

            return serviceName;
        }
    }
}
