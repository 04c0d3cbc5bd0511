/*
 * Main WCF contract of the server. Every operation takes a CallContextWrapper as its first
 * argument. The operations cover identity and role checks, server service details, server
 * certificates, cache history and records, server settings, and the B2B queries. These queries can
 * be called one per operation or as a batch of tasks.
 */
using System.ServiceModel;
using ECommunicationServer.Certificates;
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.ZiskejInfoOUctuWebReference;
using ECommunicationServer.Tasks;

namespace ECommunicationServer.Portal.Hosts
{
  [ServiceContract(Namespace = "http://cz.vendor.example/")]
  [RequiredParametersBehavior]
  public interface IWcfHost
  {
    [OperationContract]
    string Test(CallContextWrapper context);

    /// <summary>
    /// Answers whether the caller holds the given role wrapper, and returns a bool rather than
    /// throwing.
    /// </summary>
    [OperationContract]
    bool HasAuthorization(CallContextWrapper context, RoleWrapper role);

    [OperationContract]
    string GetServerProcessWindowsIdentityName(CallContextWrapper context);

    [OperationContract]
    string GetServerServiceName(CallContextWrapper context);

    [OperationContract]
    bool GetServerUsesTestUrls(CallContextWrapper context);

    [OperationContract]
    CertificateDescriptor[] LoadServerCertificates(CallContextWrapper context, bool includeExpired, bool includeWithoutPrivKey, bool onlyForClientAuthentication);

    /// <summary>
    /// Looks up a single certificate by its issuer and serial number as strings.
    /// </summary>
    [OperationContract]
    CertificateDescriptor LoadServerCertificate(CallContextWrapper context, string issuer, string serialNumber);

    /// <summary>
    /// Uses the same CacheFilter as LoadCacheRecords but returns CacheInfoRecord items instead of
    /// full CacheRecord items.
    /// </summary>
    [OperationContract]
    CacheInfoRecord[] LoadCacheHistory(CallContextWrapper context, CacheFilter filter);

    [OperationContract]
    CacheRecord[] LoadCacheRecords(CallContextWrapper context, CacheFilter filter);

    /// <summary>
    /// Takes no query input beyond the context; the settings override may be omitted.
    /// </summary>
    [OperationContract]
    ZiskejInfoOUctuB2BOdpovedTyp Process_ZiskejInfoOUctuB2B(CallContextWrapper context, [Optional] ServerSettingsWrapper settingsOverride);

    /// <summary>
    /// The tasks travel as their concrete types, so each of them is a known type of the call.
    /// </summary>
    [OperationContract]
    [ServiceKnownType(typeof(stavPojisteniB2BTask))]
    [ServiceKnownType(typeof(stavSmlouvyICPICPPB2BTask))]
    [ServiceKnownType(typeof(InfoRegPojKeKapitaciB2BTask))]
    [ServiceKnownType(typeof(RegistracePojistencePZSB2BTask))]
    B2BTask[] ExecuteTasks(CallContextWrapper context, B2BTask[] tasks);

    /// <summary>
    /// Returns the settings that SaveServerSettings accepts, so both use ServerSettingsWrapper.
    /// </summary>
    [OperationContract]
    ServerSettingsWrapper LoadServerSettings(CallContextWrapper context);

    [OperationContract]
    void SaveServerSettings(CallContextWrapper context, ServerSettingsWrapper settings);
    
    /// <summary>
    /// Only the context and cisloPojistence are required. The surname, date, settings override and
    /// bypassCacheSearch flag may be omitted.
    /// </summary>
    [OperationContract]
    stavPojisteniB2BOutputWrapper Process_stavPojisteniB2B(CallContextWrapper context, string cisloPojistence, [Optional] string prijmeni, [Optional] WcfDate kDatu, [Optional] ServerSettingsWrapper settingsOverride, [Optional] bool bypassCacheSearch);

    /// <summary>
    /// Takes icp_icpp as an int, while the other two queries take cisloPojistence as a string.
    /// </summary>
    [OperationContract]
    stavSmlouvyICPICPPB2BOutputWrapper Process_stavSmlouvyICPICPPB2B(CallContextWrapper context, int icp_icpp, [Optional] WcfDate kDatu, [Optional] ServerSettingsWrapper settingsOverride, [Optional] bool bypassCacheSearch);

    /// <summary>
    /// Returns kapitacniRegistraceOutputWrapper, whose name does not follow the operation name as
    /// the other two results do.
    /// </summary>
    [OperationContract]
    kapitacniRegistraceOutputWrapper Process_InfoRegPojKeKapitaciB2B(CallContextWrapper context, string cisloPojistence, [Optional] WcfDate kDatu, [Optional] ServerSettingsWrapper settingsOverride, [Optional] bool bypassCacheSearch);
  }
}
