/*
 * Exposes the server's operations over WCF. Each call authorizes the caller through ServerContext
 * before doing any work. Read operations need only the User role. Saving settings, the account
 * query, and any request that overrides server settings or bypasses the cache search also need
 * Administrator. The request operations first validate their arguments. They then build a
 * web-reference request object, pass it with the unwrapped CallContext and the user name to
 * RequestProcessor, and wrap the response for XML output. The only shared state is a lazily loaded
 * XSD schema, which the exchange types use to describe themselves.
 */
using System;
using System.IO;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using ECommunicationServer.Auth;
using ECommunicationServer.Certificates;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.RequestProcessing;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;
using ECommunicationServer.Services.ZiskejInfoOUctuWebReference;
using ECommunicationServer.Tasks;

namespace ECommunicationServer.Portal.Hosts
{
  /// <summary>
  /// The class holds no instance fields, so PerCall instancing costs only construction. Per-request
  /// data flows through parameters and ServerContext.
  /// </summary>
  [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
  public class WcfHost:
    IWcfHost
  {
    #region IWcfHost implementation
    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public string Test(CallContextWrapper context)
    {
      // Returns the fixed text only after GetAuthorizedUser succeeds, so a client can check
      // connectivity and its User role in one call. The context argument is not read.
      GetAuthorizedUser();
      return "Test OK";
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public bool HasAuthorization(CallContextWrapper context, RoleWrapper role)
    {
      // The caller is resolved first, so a caller without the User role fails inside
      // GetAuthorizedUser rather than receiving false. The answer then concerns the role passed
      // in, converted implicitly from RoleWrapper.
      return ServerContext.HasAuthorization(GetAuthorizedUser(), role);
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public string GetServerProcessWindowsIdentityName(CallContextWrapper context)
    {
      GetAuthorizedUser();
      string name = null;
      // Reports the Windows identity of the executing thread, which is the server process account
      // unless the call runs impersonated. The identity object is disposable, hence the using
      // block, and the result stays null if no identity comes back.
      using (WindowsIdentity ident = WindowsIdentity.GetCurrent())
      {
        if (ident != null)
        {
          name = ident.Name;
        }
      }
      return name;
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public string GetServerServiceName(CallContextWrapper context)
    {
      GetAuthorizedUser();
      return ServerContext.GetCurrentServiceName();
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public ServerSettingsWrapper LoadServerSettings(CallContextWrapper context)
    {
      GetAuthorizedUser();
      return new ServerSettingsWrapper(ServerContext.ServerSettings);
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public void SaveServerSettings(CallContextWrapper context, ServerSettingsWrapper settings)
    {
      if (settings == null)
      {
        // The null check runs before authorization, so a missing argument is reported even to a
        // caller who is not an administrator.
        throw new ArgumentNullException("settings");
      }
      ServerContext.CheckAuthorization(GetAuthorizedUser(), Role.Administrator);
      // Passes persist: true. The Process_ methods never call SetServerSettings; they hand their
      // override to RequestProcessor for that one request instead.
      ServerContext.SetServerSettings(settings.InnerSettings, persist: true);
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public bool GetServerUsesTestUrls(CallContextWrapper context)
    {
      GetAuthorizedUser();
      return ServerContext.UseTestUrls;
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public CertificateDescriptor[] LoadServerCertificates(
      CallContextWrapper context,
      bool includeExpired,
      bool includeWithoutPrivKey,
      bool onlyForClientAuthentication)
    {
      GetAuthorizedUser();
      CertificateDescriptor[] certs = null;
      // The base store depends on the account. LocalSystem reads the LocalMachine store, and any
      // other account reads its CurrentUser store.
      if (ServerContext.IsRunningUnderLocalSystemAccount)
      {
        certs = CertificateDescriptor.LoadAllFromStore(CertStoreLocation.LocalMachine, includeExpired, includeWithoutPrivKey, onlyForClientAuthentication);
      }
      else
      {
        certs = CertificateDescriptor.LoadAllFromStore(CertStoreLocation.CurrentUser, includeExpired, includeWithoutPrivKey, onlyForClientAuthentication);
      }
      // Add certificates from CurrentService store
      if (ServerContext.IsRunningAsService)
      {
        // When running as a service, certificates from the service's own store are merged in with
        // Union, so the list covers both stores.
        CertificateDescriptor[] serviceCerts = CertificateDescriptor.LoadAllFromStore(CertStoreLocation.CurrentService, includeExpired, includeWithoutPrivKey, onlyForClientAuthentication);
        certs = CertificateDescriptor.Union(certs, serviceCerts);
      }
      return certs;
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public CertificateDescriptor LoadServerCertificate(CallContextWrapper context, string issuer, string serialNumber)
    {
      // A blank or whitespace-only issuer or serial number is rejected with ArgumentNullException,
      // the same exception type used for null.
      if (string.IsNullOrWhiteSpace(issuer))
      {
        throw new ArgumentNullException("issuer");
      }
      if (string.IsNullOrWhiteSpace(serialNumber))
      {
        throw new ArgumentNullException("serialNumber");
      }
      
      GetAuthorizedUser();
      CertificateDescriptor cert = null;
      if (ServerContext.IsRunningUnderLocalSystemAccount)
      {
        cert = CertificateDescriptor.LoadFromStore(CertStoreLocation.LocalMachine, issuer, serialNumber);
      }
      else
      {
        cert = CertificateDescriptor.LoadFromStore(CertStoreLocation.CurrentUser, issuer, serialNumber);
      }
      // The service store is consulted only when the first lookup found nothing, or found a
      // certificate without a private key. A hit there replaces the first result. Otherwise the
      // first result is returned, which may be keyless or null.
      if (cert == null || !cert.HasPrivateKey)
      {
        // Try find in CurrentService store
        if (ServerContext.IsRunningAsService)
        {
          var serviceCert = CertificateDescriptor.LoadFromStore(CertStoreLocation.CurrentService, issuer, serialNumber);
          if (serviceCert != null)
          {
            cert = serviceCert;
          }
        }
      }
      return cert;
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public CacheInfoRecord[] LoadCacheHistory(CallContextWrapper context, CacheFilter filter)
    {
      if (filter == null)
      {
        throw new ArgumentNullException("filter");
      }
      GetAuthorizedUser();
      // The filter is passed to the persistor unchanged; this method and LoadCacheRecords differ
      // only in which persistor query they run.
      return ServerContext.Persistor.LoadCacheInfoRecords(filter);
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public CacheRecord[] LoadCacheRecords(CallContextWrapper context, CacheFilter filter)
    {
      if (filter == null)
      {
        throw new ArgumentNullException("filter");
      }
      GetAuthorizedUser();
      return ServerContext.Persistor.LoadCacheRecords(filter);
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public stavPojisteniB2BOutputWrapper Process_stavPojisteniB2B(CallContextWrapper context, string cisloPojistence, string prijmeni, WcfDate kDatu, ServerSettingsWrapper settingsOverride, bool bypassCacheSearch)
    {
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }
      if (context.InnerContext == null)
      {
        throw new ArgumentException("Inner context is null", "context");
      }
      if (string.IsNullOrWhiteSpace(cisloPojistence))
      {
        throw new ArgumentNullException("cisloPojistence");
      }
      // WcfDate is a struct, so an absent date arrives as default(DateTime). The OLE Automation
      // zero date is treated as absent too, and either one is rejected.
      if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
      {
        throw new ArgumentNullException("kDatu");
      }
      // Keeps kDatu within the range of SqlDateTime, the SQL Server datetime type.
      if (kDatu < SqlDateTime.MinValue.Value || kDatu > SqlDateTime.MaxValue.Value)
      {
        throw new ArgumentOutOfRangeException("kDatu", string.Format("Value kDatu '{0}' is out of range.", kDatu));
      }
      IPrincipal currentUser = GetAuthorizedUser();
      // Only administrators may pass a settings override or set bypassCacheSearch; every other
      // caller needs just the User role checked above.
      if (settingsOverride != null || bypassCacheSearch)
      {
        ServerContext.CheckAuthorization(currentUser, Role.Administrator);
      }
      // An empty surname is sent as null, while a whitespace-only surname is kept as given.
      stavPojisteniB2B request = new stavPojisteniB2B
      {
        cisloPojistence = cisloPojistence,
        kDatu = kDatu,
        prijmeni = string.IsNullOrEmpty(prijmeni) ? null : prijmeni
      };
      CallContext ctx = context.InnerContext;
      string userName = ServerContext.GetUserName(currentUser);
      // With no override, srvSett stays null. Only the inner ServerSettings object is handed on,
      // not the wrapper.
      ServerSettings srvSett = settingsOverride != null ? settingsOverride.InnerSettings : null;
      return new stavPojisteniB2BOutputWrapper(RequestProcessor.Process_stavPojisteniB2B(request, ctx, userName, srvSett, bypassCacheSearch));
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public stavSmlouvyICPICPPB2BOutputWrapper Process_stavSmlouvyICPICPPB2B(CallContextWrapper context, int icp_icpp, WcfDate kDatu, ServerSettingsWrapper settingsOverride, bool bypassCacheSearch)
    {
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }
      if (context.InnerContext == null)
      {
        throw new ArgumentException("Inner context is null", "context");
      }
      // ICP_ICPP must be between 1 and 99999999, so at most eight digits. For example, 0 and
      // 100000000 are both rejected.
      if (icp_icpp <= 0 || icp_icpp > 99999999)
      {
        throw new ArgumentOutOfRangeException("icp_icpp", icp_icpp, "Argument is out of range of valid values.");
      }
      if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
      {
        throw new ArgumentNullException("kDatu");
      }
      if (kDatu < SqlDateTime.MinValue.Value || kDatu > SqlDateTime.MaxValue.Value)
      {
        throw new ArgumentOutOfRangeException("kDatu", string.Format("Value kDatu '{0}' is out of range.", kDatu));
      }
      IPrincipal currentUser = GetAuthorizedUser();
      if (settingsOverride != null || bypassCacheSearch)
      {
        ServerContext.CheckAuthorization(currentUser, Role.Administrator);
      }
      stavSmlouvyICPICPPB2BZadost request = new stavSmlouvyICPICPPB2BZadost();
      request.ICP_ICPP = icp_icpp;
      request.kDatu = kDatu;
      CallContext ctx = context.InnerContext;
      string userName = ServerContext.GetUserName(currentUser);
      ServerSettings srvSett = settingsOverride != null ? settingsOverride.InnerSettings : null;
      return new stavSmlouvyICPICPPB2BOutputWrapper(RequestProcessor.Process_stavSmlouvyICPICPPB2B(request, ctx, userName, srvSett, bypassCacheSearch));
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public kapitacniRegistraceOutputWrapper Process_InfoRegPojKeKapitaciB2B(CallContextWrapper context, string cisloPojistence, WcfDate kDatu, ServerSettingsWrapper settingsOverride, bool bypassCacheSearch)
    {
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }
      if (context.InnerContext == null)
      {
        throw new ArgumentException("Inner context is null", "context");
      }
      if (string.IsNullOrWhiteSpace(cisloPojistence))
      {
        throw new ArgumentNullException("cisloPojistence");
      }
      // Unlike the other two request operations, a missing date here defaults to today instead of
      // failing. The range check below still applies to a supplied value.
      if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
      {
        kDatu = new WcfDate(DateTime.Today);
      }
      if (kDatu < SqlDateTime.MinValue.Value || kDatu > SqlDateTime.MaxValue.Value)
      {
        throw new ArgumentOutOfRangeException("kDatu", string.Format("Value kDatu '{0}' is out of range.", kDatu));
      }
      IPrincipal currentUser = GetAuthorizedUser();
      if (settingsOverride != null || bypassCacheSearch)
      {
        ServerContext.CheckAuthorization(currentUser, Role.Administrator);
      }
      kapitacniRegistrace request = new kapitacniRegistrace();
      request.cisloPojistence = cisloPojistence;
      request.kDatu = kDatu;
      // kDatuSpecified must be set, or XmlSerializer omits kDatu from the outgoing request under
      // its FieldNameSpecified convention.
      request.kDatuSpecified = true;
      CallContext ctx = context.InnerContext;
      string userName = ServerContext.GetUserName(currentUser);
      ServerSettings srvSett = settingsOverride != null ? settingsOverride.InnerSettings : null;
      return new kapitacniRegistraceOutputWrapper(RequestProcessor.Process_InfoRegPojKeKapitaciB2B(request, ctx, userName, srvSett, bypassCacheSearch));
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public ZiskejInfoOUctuB2BOdpovedTyp Process_ZiskejInfoOUctuB2B(CallContextWrapper context, ServerSettingsWrapper settingsOverride)
    {
      // Administrator is always required here. The context argument is not read, and the request
      // is sent empty apart from an optional settings override.
      ServerContext.CheckAuthorization(GetAuthorizedUser(), Role.Administrator);
      ZiskejInfoOUctuB2BPozadavekTyp request = new ZiskejInfoOUctuB2BPozadavekTyp();
      ServerSettings srvSett = settingsOverride != null ? settingsOverride.InnerSettings : null;
      return RequestProcessor.Process_ZiskejInfoOUctuB2B(request, srvSett);
    }

    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    public B2BTask[] ExecuteTasks(CallContextWrapper context, B2BTask[] tasks)
    {
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }
      if (context.InnerContext == null)
      {
        throw new ArgumentException("Inner context is null", "context");
      }
      if (tasks == null)
      {
        throw new ArgumentNullException("tasks");
      }
      if (tasks.Length < 1)
      {
        return new B2BTask[0];
      }
      IPrincipal currentUser = GetAuthorizedUser();
      CallContext ctx = context.InnerContext;
      string userName = ServerContext.GetUserName(currentUser);
      // All tasks run in parallel with the same context and user name. The input array itself is
      // returned, so whatever the tasks record on themselves goes back to the client.
      B2BTask.ExecuteMultipleParallel(tasks, ctx, userName);
      return tasks;
    }
    #endregion IWcfHost implementation

    /// <summary>
    /// Target namespace of the embedded schema's types. The exchange types qualify their schema
    /// type names with it, and the output wrappers move their response elements into it.
    /// </summary>
    internal const string NAMESPACE = "http://cz.cgm.com/";

    /// <summary>
    /// Schema cache, loaded on first access and shared by all exchange types.
    /// </summary>
    static XmlSchema _schema;
    internal static XmlSchema XmlSchema
    {
      get
      {
        if (_schema == null)
        {
          // CompareExchange stores the loaded schema only if none is stored yet. Concurrent first
          // readers may each load a copy, but all of them return the one instance that was stored.
          Interlocked.CompareExchange(ref _schema, LoadXmlSchema(), null);
        }
        return _schema;
      }
    }

    private static XmlSchema LoadXmlSchema()
    {
      XmlSchema schema;
      // Reads the embedded WcfHost.xsd; passing typeof(WcfHost) scopes the resource name by that
      // type's namespace. With a null validation handler, XmlSchema.Read throws on schema errors.
      using (Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(WcfHost), "WcfHost.xsd"))
      {
        schema = XmlSchema.Read(stream, null);
      }
      return schema;
    }

    #region Helper methods to access IIS user
    private static IIdentity GetUserIdentity()
    {
      IIdentity userIdentity = null;
      // Without a WCF security context there is no caller identity, so null is returned.
      if (ServiceSecurityContext.Current != null) 
      {
        // Use WindowsIdentity with fallback to the primary identity
        userIdentity = ServiceSecurityContext.Current.WindowsIdentity;
        userIdentity = userIdentity ?? ServiceSecurityContext.Current.PrimaryIdentity;
      }
      return userIdentity;
    }

    private static IPrincipal GetAuthorizedUser()
    {
      IIdentity userIdentity = GetUserIdentity();
      // An unauthenticated caller becomes a GenericIdentity with an empty name. AuthorizeUser
      // therefore always receives an identity, and the role checks decide the outcome.
      if (userIdentity == null)
      {
        userIdentity = new GenericIdentity(string.Empty);
      }
      IPrincipal authorizedUser = ServerContext.AuthorizeUser(userIdentity);
      // The operations rely on this User-role check. Those needing Administrator call
      // CheckAuthorization again on the returned principal.
      ServerContext.CheckAuthorization(authorizedUser, Role.User);
      return authorizedUser;
    }
    #endregion Helper methods to access IIS user
  }
}
