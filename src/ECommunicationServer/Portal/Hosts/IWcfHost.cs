using System.ServiceModel;

namespace ECommunicationServer.Portal.Hosts
{
  /// <summary>
  /// RequiredParametersBehavior applies to the parameters not marked Optional.
  /// </summary>
  [ServiceContract(Namespace = "http://cz.vendor.example/")]
  [RequiredParametersBehavior]
  public interface IWcfHost
  {
    [OperationContract]
    ServerSettingsWrapper LoadServerSettings(CallContextWrapper context);

    [OperationContract]
    void SaveServerSettings(CallContextWrapper context, ServerSettingsWrapper settings);
    
    /// <summary>
    /// Optional arguments can be left out; bypassCacheSearch then defaults to false and the cache
    /// is searched.
    /// </summary>
    [OperationContract]
    stavPojisteniB2BOutputWrapper Process_stavPojisteniB2B(CallContextWrapper context, string cisloPojistence, [Optional] string prijmeni, [Optional] WcfDate kDatu, [Optional] ServerSettingsWrapper settingsOverride, [Optional] bool bypassCacheSearch);

    /// <summary>
    /// The provider is identified by the numeric icp_icpp code alone.
    /// </summary>
    [OperationContract]
    stavSmlouvyICPICPPB2BOutputWrapper Process_stavSmlouvyICPICPPB2B(CallContextWrapper context, int icp_icpp, [Optional] WcfDate kDatu, [Optional] ServerSettingsWrapper settingsOverride, [Optional] bool bypassCacheSearch);

    /// <summary>
    /// settingsOverride replaces the stored server settings for this single call only.
    /// </summary>
    [OperationContract]
    kapitacniRegistraceOutputWrapper Process_InfoRegPojKeKapitaciB2B(CallContextWrapper context, string cisloPojistence, [Optional] WcfDate kDatu, [Optional] ServerSettingsWrapper settingsOverride, [Optional] bool bypassCacheSearch);
  }
}
