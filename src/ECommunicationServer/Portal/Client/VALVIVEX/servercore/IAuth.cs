namespace ECommunicationServer.Portal.Client.VALVIVEX.servercore {
  using System.Xml.Serialization;
  using System;
  using System.ServiceModel;
  using System.Xml;
  using System.Runtime.Serialization;
  
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
  [System.Runtime.Serialization.DataContractAttribute(Name="Direction", Namespace="http://cz.vendor.example/")]
  public enum Direction {
    
    /// <remarks/>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Next,
    
    /// <remarks/>
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Previous,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.ServiceModel.ServiceContractAttribute(Namespace="http://cz.vendor.example/", ConfigurationName="ServiceReference1.IAuth")]
  public interface IAuth {
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/GetCert", ReplyAction="http://cz.vendor.example/IAuth/GetCertResponse")]
    string GetCert(out int ServerPort);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/LdapLogin", ReplyAction="http://cz.vendor.example/IAuth/LdapLoginResponse")]
    AuthResult LdapLogin(out AuthInfo AuthInfo, string Username, string PasswordEnc);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/Logout", ReplyAction="http://cz.vendor.example/IAuth/LogoutResponse")]
    void Logout();
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/LdapLookup", ReplyAction="http://cz.vendor.example/IAuth/LdapLookupResponse")]
    LookupResult LdapLookup(out AuthInfo AuthInfo, System.Guid Guid);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/LdapList", ReplyAction="http://cz.vendor.example/IAuth/LdapListResponse")]
    LookupAllResult LdapList(out AuthInfo[] AuthInfos, string Filter, AuthInfo FirstAuthInfo, ECommunicationServer.Portal.Client.VALVIVEX.servercore.Direction Direction, int Count, int MaxDocumentAge);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisGetInfoByUrl", ReplyAction="http://cz.vendor.example/IAuth/AisGetInfoByUrlResponse")]
    bool AisGetInfoByUrl(out System.Xml.XmlElement AisManifest, out string ServerName, out string ServerPort, out System.Guid AisDbId, string AisType, string AisUrl);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisStart", ReplyAction="http://cz.vendor.example/IAuth/AisStartResponse")]
    void AisStart(System.Guid dbId, string serial, string key, string[] productCode);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisSubscribe", ReplyAction="http://cz.vendor.example/IAuth/AisSubscribeResponse")]
    System.Guid AisSubscribe(out System.Xml.XmlElement AisManifest, string AisType, string AisUrl, string Certificate);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisInitModule", ReplyAction="http://cz.vendor.example/IAuth/AisInitModuleResponse")]
    [return: System.ServiceModel.MessageParameterAttribute(Name="AisManifest")]
    System.Xml.XmlElement AisInitModule(System.Guid DbId, string ModuleName, int ModuleVersion);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisBackupGetManifest", ReplyAction="http://cz.vendor.example/IAuth/AisBackupGetManifestResponse")]
    [return: System.ServiceModel.MessageParameterAttribute(Name="BackupManifest")]
    System.Xml.XmlElement AisBackupGetManifest();
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisBackupInit", ReplyAction="http://cz.vendor.example/IAuth/AisBackupInitResponse")]
    void AisBackupInit(System.Guid JobId, string TargetArchive);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisBackupCancel", ReplyAction="http://cz.vendor.example/IAuth/AisBackupCancelResponse")]
    void AisBackupCancel(System.Guid JobId);
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="http://cz.vendor.example/IAuth/AisBackupGetStatus", ReplyAction="http://cz.vendor.example/IAuth/AisBackupGetStatusResponse")]
    System.Nullable<bool> AisBackupGetStatus(out string progress, System.Guid JobId);
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.ServiceModel.ServiceContractAttribute(Namespace="http://cz.vendor.example/", ConfigurationName="ServiceReference1.IUpgrade", SessionMode=System.ServiceModel.SessionMode.NotAllowed)]
  public interface IUpgrade {
    
    /// <remarks/>
    [System.ServiceModel.OperationContractAttribute(Action="GET", ReplyAction="http://cz.vendor.example/IUpgrade/GetUpdatesResponse")]
    System.Xml.XmlElement GetUpdates();
  }
}
