namespace ECommunicationServer.Portal.Client.VALVIVEX.servercore {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthInfo", Namespace="http://cz.valvivex.com/")]
    [System.SerializableAttribute()]
    public class AuthInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FullNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid GuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true)) {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullName {
            get {
                return this.FullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FullNameField, value) != true)) {
                    this.FullNameField = value;
                    this.RaisePropertyChanged("FullName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Guid {
            get {
                return this.GuidField;
            }
            set {
                if ((this.GuidField.Equals(value) != true)) {
                    this.GuidField = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true)) {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LookupResult", Namespace="http://cz.valvivex.com/")]
    [System.SerializableAttribute()]
    public class LookupResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSucessfulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TraceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSucessful {
            get {
                return this.IsSucessfulField;
            }
            set {
                if ((this.IsSucessfulField.Equals(value) != true)) {
                    this.IsSucessfulField = value;
                    this.RaisePropertyChanged("IsSucessful");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Trace {
            get {
                return this.TraceField;
            }
            set {
                if ((object.ReferenceEquals(this.TraceField, value) != true)) {
                    this.TraceField = value;
                    this.RaisePropertyChanged("Trace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthResult", Namespace="http://cz.valvivex.com/")]
    [System.SerializableAttribute()]
    public class AuthResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsSucessfulField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TraceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSucessful {
            get {
                return this.IsSucessfulField;
            }
            set {
                if ((this.IsSucessfulField.Equals(value) != true)) {
                    this.IsSucessfulField = value;
                    this.RaisePropertyChanged("IsSucessful");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Trace {
            get {
                return this.TraceField;
            }
            set {
                if ((object.ReferenceEquals(this.TraceField, value) != true)) {
                    this.TraceField = value;
                    this.RaisePropertyChanged("Trace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LookupAllResult", Namespace="http://cz.valvivex.com/")]
    [System.SerializableAttribute()]
    public class LookupAllResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TraceField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Trace {
            get {
                return this.TraceField;
            }
            set {
                if ((object.ReferenceEquals(this.TraceField, value) != true)) {
                    this.TraceField = value;
                    this.RaisePropertyChanged("Trace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0"), System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AuthClient : System.ServiceModel.ClientBase<IAuth>, IAuth {
        public AuthClient() {
        }
        
        public AuthClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AuthClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuthClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuthClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetCert(out int ServerPort) {
            return base.Channel.GetCert(out ServerPort);
        }
        
        public AuthResult LdapLogin(out AuthInfo AuthInfo, string Username, string PasswordEnc) {
            return base.Channel.LdapLogin(out AuthInfo, Username, PasswordEnc);
        }
        
        public void Logout() {
            base.Channel.Logout();
        }
        
        public LookupResult LdapLookup(out AuthInfo AuthInfo, System.Guid Guid) {
            return base.Channel.LdapLookup(out AuthInfo, Guid);
        }
        
        public LookupAllResult LdapList(out AuthInfo[] AuthInfos, string Filter, AuthInfo FirstAuthInfo, Direction Direction, int Count, int MaxDocumentAge) {
            return base.Channel.LdapList(out AuthInfos, Filter, FirstAuthInfo, Direction, Count, MaxDocumentAge);
        }

        public bool AisGetInfoByUrl(out System.Xml.XmlElement AisManifest, out string ServerName, out string ServerPort, out System.Guid AisDbId, string AisType, string AisUrl) {
            return base.Channel.AisGetInfoByUrl(out AisManifest, out ServerName, out ServerPort, out AisDbId, AisType, AisUrl);
        }

        public void AisStart(System.Guid dbId, string serial, string key, string[] productCode) {
            base.Channel.AisStart(dbId, serial, key, productCode);
        }

        public System.Guid AisSubscribe(out System.Xml.XmlElement AisManifest, string AisType, string AisUrl, string Certificate) {
            return base.Channel.AisSubscribe(out AisManifest, AisType, AisUrl, Certificate);
        }

        public System.Xml.XmlElement AisInitModule(System.Guid DbId, string ModuleName, int ModuleVersion) {
            return base.Channel.AisInitModule(DbId, ModuleName, ModuleVersion);
        }

        public System.Xml.XmlElement AisBackupGetManifest() {
            return base.Channel.AisBackupGetManifest();
        }

        public void AisBackupInit(System.Guid JobId, string TargetArchive) {
            base.Channel.AisBackupInit(JobId, TargetArchive);
        }

        public void AisBackupCancel(System.Guid JobId) {
            base.Channel.AisBackupCancel(JobId);
        }

        public bool? AisBackupGetStatus(out string progress, System.Guid JobId) {
            return base.Channel.AisBackupGetStatus(out progress, JobId);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0"), System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UpgradeClient : System.ServiceModel.ClientBase<IUpgrade>, IUpgrade {
        public UpgradeClient() {
        }
        
        public UpgradeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UpgradeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpgradeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpgradeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Xml.XmlElement GetUpdates() {
            return base.Channel.GetUpdates();
        }
    }
}
