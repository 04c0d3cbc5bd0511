namespace ECommunicationServer.Services.ZiskejInfoOUctuWebReference {
  using System;
  using System.Web.Services;
  using System.Xml.Serialization;
  
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public enum TypSubjektuTyp {
    
    /// <remarks/>
    poj,
    
    /// <remarks/>
    osvc,
    
    /// <remarks/>
    zam,
    
    /// <remarks/>
    zp,
    
    /// <remarks/>
    si,
    
    /// <remarks/>
    se,
    
    /// <remarks/>
    fr,
    
    /// <remarks/>
    zzp,
    
    /// <remarks/>
    partner,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public enum certifikatTypPlatnost {
    
    /// <remarks/>
    platny,
    
    /// <remarks/>
    revokovany,
    
    /// <remarks/>
    expirovany,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public enum certifikatTypTyp {
    
    /// <remarks/>
    podpisovy,
    
    /// <remarks/>
    pristupovy,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  public delegate void processCompletedEventHandler(object sender, processCompletedEventArgs e);
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public enum protokolType {
    
    /// <remarks/>
    AS2,
    
    /// <remarks/>
    SOAP,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public enum stavType {
    
    /// <remarks/>
    Prihlaseni,
    
    /// <remarks/>
    Odhlaseni,
    
    /// <remarks/>
    NeniOpravneni,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Web.Services.WebServiceBindingAttribute(Name="ZiskejInfoOUctuB2BBinding", Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public partial class ZiskejInfoOUctuB2B : WebReferences.EkrSoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback processOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;

    /// <remarks/>
    public ZiskejInfoOUctuB2B() {
      if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
        this.UseDefaultCredentials = true;
        this.useDefaultCredentialsSetExplicitly = false;
      }
      else {
        this.useDefaultCredentialsSetExplicitly = true;
      }
    }
    
    public new string Url {
      get {
        return base.Url;
      }
      set {
        if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
              && (this.useDefaultCredentialsSetExplicitly == false)) 
              && (this.IsLocalFileSystemWebService(value) == false))) {
          base.UseDefaultCredentials = false;
        }
        base.Url = value;
      }
    }
    
    public new bool UseDefaultCredentials {
      get {
        return base.UseDefaultCredentials;
      }
      set {
        base.UseDefaultCredentials = value;
        this.useDefaultCredentialsSetExplicitly = true;
      }
    }
    
    /// <remarks/>
    public event processCompletedEventHandler processCompleted;
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("process", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
    [return: System.Xml.Serialization.XmlElementAttribute("ZiskejInfoOUctuB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
    public ZiskejInfoOUctuB2BOdpovedTyp process([System.Xml.Serialization.XmlElementAttribute(Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")] ZiskejInfoOUctuB2BPozadavekTyp ZiskejInfoOUctuB2BPozadavek) {
      object[] results = this.Invoke("process", new object[] {
            ZiskejInfoOUctuB2BPozadavek});
      return ((ZiskejInfoOUctuB2BOdpovedTyp)(results[0]));
    }
    
    /// <remarks/>
    public void processAsync(ZiskejInfoOUctuB2BPozadavekTyp ZiskejInfoOUctuB2BPozadavek) {
      this.processAsync(ZiskejInfoOUctuB2BPozadavek, null);
    }
    
    /// <remarks/>
    public void processAsync(ZiskejInfoOUctuB2BPozadavekTyp ZiskejInfoOUctuB2BPozadavek, object userState) {
      if ((this.processOperationCompleted == null)) {
        this.processOperationCompleted = new System.Threading.SendOrPostCallback(this.OnprocessOperationCompleted);
      }
      this.InvokeAsync("process", new object[] {
            ZiskejInfoOUctuB2BPozadavek}, this.processOperationCompleted, userState);
    }
    
    private void OnprocessOperationCompleted(object arg) {
      if ((this.processCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.processCompleted(this, new processCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
      }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
      base.CancelAsync(userState);
    }
    
    private bool IsLocalFileSystemWebService(string url) {
      if (((url == null) 
            || (url == string.Empty))) {
        return false;
      }
      System.Uri wsUri = new System.Uri(url);
      if (((wsUri.Port >= 1024) 
            && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
        return true;
      }
      return false;
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public partial class ZiskejInfoOUctuB2BPozadavekTyp {
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public partial class ZiskejInfoOUctuB2BOdpovedTyp {
        private string nazevUctuField;

    private TypSubjektuTyp typSubjektuField;

    private string identifikatorSubjektuField;

    private stavType stavField;

    private protokolType protokolField;

    private certifikatTyp[] certifikatField;
    
    /// <remarks/>
    public string nazevUctu {
      get {
        return this.nazevUctuField;
      }
      set {
        this.nazevUctuField = value;
      }
    }

    /// <remarks/>
    public TypSubjektuTyp typSubjektu {
      get {
        return this.typSubjektuField;
      }
      set {
        this.typSubjektuField = value;
      }
    }

    /// <remarks/>
    public string identifikatorSubjektu {
      get {
        return this.identifikatorSubjektuField;
      }
      set {
        this.identifikatorSubjektuField = value;
      }
    }

    /// <remarks/>
    public stavType stav {
      get {
        return this.stavField;
      }
      set {
        this.stavField = value;
      }
    }

    /// <remarks/>
    public protokolType protokol {
      get {
        return this.protokolField;
      }
      set {
        this.protokolField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("certifikat")]
    public certifikatTyp[] certifikat {
      get {
        return this.certifikatField;
      }
      set {
        this.certifikatField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B")]
  public partial class certifikatTyp {
        private string serioveCisloField;

    private certifikatTypTyp typField;

    private certifikatTypPlatnost platnostField;

    private System.DateTime platnostDoField;
    
    /// <remarks/>
    public string serioveCislo {
      get {
        return this.serioveCisloField;
      }
      set {
        this.serioveCisloField = value;
      }
    }

    /// <remarks/>
    public certifikatTypTyp typ {
      get {
        return this.typField;
      }
      set {
        this.typField = value;
      }
    }

    /// <remarks/>
    public certifikatTypPlatnost platnost {
      get {
        return this.platnostField;
      }
      set {
        this.platnostField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime platnostDo {
      get {
        return this.platnostDoField;
      }
      set {
        this.platnostDoField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class processCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal processCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
        base(exception, cancelled, userState) {
      this.results = results;
    }
    
    /// <remarks/>
    public ZiskejInfoOUctuB2BOdpovedTyp Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((ZiskejInfoOUctuB2BOdpovedTyp)(this.results[0]));
      }
    }
  }
}
