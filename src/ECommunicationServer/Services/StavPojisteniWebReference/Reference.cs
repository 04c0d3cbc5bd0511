namespace ECommunicationServer.Services.StavPojisteniWebReference {
  using System.Web.Services;
  using System.Web.Services.Protocols;
  using System.Xml.Serialization;
  
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  public delegate void processCompletedEventHandler(object sender, processCompletedEventArgs e);
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Web.Services.WebServiceBindingAttribute(Name="stavPojisteniB2BBinding", Namespace="http://xmlns.gemsystem.cz/stavPojisteniB2B")]
  public partial class ESB_stavPojisteniB2B_Service : WebReferences.EkrSoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback processOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;

    /// <remarks/>
    public ESB_stavPojisteniB2B_Service() {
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
    [return: System.Xml.Serialization.XmlElementAttribute("stavPojisteniB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/stavPojisteniB2B")]
    public stavPojisteniB2BOdpoved process([System.Xml.Serialization.XmlElementAttribute(Namespace="http://xmlns.gemsystem.cz/stavPojisteniB2B")] stavPojisteniB2B stavPojisteniB2B) {
      object[] results = this.Invoke("process", new object[] {
            stavPojisteniB2B});
      return ((stavPojisteniB2BOdpoved)(results[0]));
    }
    
    /// <remarks/>
    public void processAsync(stavPojisteniB2B stavPojisteniB2B) {
      this.processAsync(stavPojisteniB2B, null);
    }
    
    /// <remarks/>
    public void processAsync(stavPojisteniB2B stavPojisteniB2B, object userState) {
      if ((this.processOperationCompleted == null)) {
        this.processOperationCompleted = new System.Threading.SendOrPostCallback(this.OnprocessOperationCompleted);
      }
      this.InvokeAsync("process", new object[] {
            stavPojisteniB2B}, this.processOperationCompleted, userState);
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/stavPojisteniB2B")]
  public partial class stavPojisteniB2B {
        private string cisloPojistenceField;

    private System.DateTime kDatuField;

    private string prijmeniField;
    
    /// <remarks/>
    public string cisloPojistence {
      get {
        return this.cisloPojistenceField;
      }
      set {
        this.cisloPojistenceField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime kDatu {
      get {
        return this.kDatuField;
      }
      set {
        this.kDatuField = value;
      }
    }

    /// <remarks/>
    public string prijmeni {
      get {
        return this.prijmeniField;
      }
      set {
        this.prijmeniField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/stavPojisteniB2B")]
  public partial class stavPojisteniTyp {
        private string stavField;

    private string kodPojistovnyField;

    private string nazevPojistovnyField;

    private string pojisteniKodField;
    
    /// <remarks/>
    public string stav {
      get {
        return this.stavField;
      }
      set {
        this.stavField = value;
      }
    }

    /// <remarks/>
    public string kodPojistovny {
      get {
        return this.kodPojistovnyField;
      }
      set {
        this.kodPojistovnyField = value;
      }
    }

    /// <remarks/>
    public string nazevPojistovny {
      get {
        return this.nazevPojistovnyField;
      }
      set {
        this.nazevPojistovnyField = value;
      }
    }

    /// <remarks/>
    public string pojisteniKod {
      get {
        return this.pojisteniKodField;
      }
      set {
        this.pojisteniKodField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/stavPojisteniB2B")]
  public partial class stavPojisteniB2BOdpoved {
        private stavPojisteniTyp stavPojisteniField;

    private StavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;
    
    /// <remarks/>
    public stavPojisteniTyp stavPojisteni {
      get {
        return this.stavPojisteniField;
      }
      set {
        this.stavPojisteniField = value;
      }
    }

    /// <remarks/>
    public StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku {
      get {
        return this.stavVyrizeniPozadavkuField;
      }
      set {
        this.stavVyrizeniPozadavkuField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/CommonB2B")]
  public enum StavVyrizeniPozadavkuTyp {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("0")]
    Item0 = 0,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("1")]
    Item1 = 1,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2")]
    Item2 = 2,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("9")]
    Item9 = 9,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-1")]
    ItemM1 = -1,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-2")]
    ItemM2 = -2,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-3")]
    ItemM3 = -3,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-9")]
    ItemM9 = -9,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-10")]
    ItemM10 = -10,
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
    public stavPojisteniB2BOdpoved Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((stavPojisteniB2BOdpoved)(this.results[0]));
      }
    }
  }
}
