namespace ECommunicationServer.Services.StavSmlouvyWebReference {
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
  [System.Web.Services.WebServiceBindingAttribute(Name="stavSmlouvyICPICPPB2BBinding", Namespace="http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B")]
  public partial class stavSmlouvyICPICPPB2B : WebReferences.EkrSoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback processOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;

    /// <remarks/>
    public stavSmlouvyICPICPPB2B() {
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
    [return: System.Xml.Serialization.XmlElementAttribute("stavSmlouvyICPICPPB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B")]
    public stavSmlouvyICPICPPB2BOdpoved process([System.Xml.Serialization.XmlElementAttribute(Namespace="http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B")] stavSmlouvyICPICPPB2BZadost stavSmlouvyICPICPPB2BZadost) {
      object[] results = this.Invoke("process", new object[] {
            stavSmlouvyICPICPPB2BZadost});
      return ((stavSmlouvyICPICPPB2BOdpoved)(results[0]));
    }
    
    /// <remarks/>
    public void processAsync(stavSmlouvyICPICPPB2BZadost stavSmlouvyICPICPPB2BZadost) {
      this.processAsync(stavSmlouvyICPICPPB2BZadost, null);
    }
    
    /// <remarks/>
    public void processAsync(stavSmlouvyICPICPPB2BZadost stavSmlouvyICPICPPB2BZadost, object userState) {
      if ((this.processOperationCompleted == null)) {
        this.processOperationCompleted = new System.Threading.SendOrPostCallback(this.OnprocessOperationCompleted);
      }
      this.InvokeAsync("process", new object[] {
            stavSmlouvyICPICPPB2BZadost}, this.processOperationCompleted, userState);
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B")]
  public partial class stavSmlouvyICPICPPB2BZadost {
        private int iCP_ICPPField;

    private System.DateTime kDatuField;
    
    /// <remarks/>
    public int ICP_ICPP {
      get {
        return this.iCP_ICPPField;
      }
      set {
        this.iCP_ICPPField = value;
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
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B")]
  public partial class stavSmlouvyPZPTyp {
        private string iCPField;

    private string odbornostField;

    private System.DateTime datumOdField;

    private System.DateTime datumDoField;

    private string nazevZZField;

    private string nazevPField;

    private string uliceField;

    private string mistoField;

    private string pscField;

    private string prijmeniJmenoField;
    
    /// <remarks/>
    public string ICP {
      get {
        return this.iCPField;
      }
      set {
        this.iCPField = value;
      }
    }

    /// <remarks/>
    public string odbornost {
      get {
        return this.odbornostField;
      }
      set {
        this.odbornostField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime datumOd {
      get {
        return this.datumOdField;
      }
      set {
        this.datumOdField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime datumDo {
      get {
        return this.datumDoField;
      }
      set {
        this.datumDoField = value;
      }
    }

    /// <remarks/>
    public string nazevZZ {
      get {
        return this.nazevZZField;
      }
      set {
        this.nazevZZField = value;
      }
    }

    /// <remarks/>
    public string nazevP {
      get {
        return this.nazevPField;
      }
      set {
        this.nazevPField = value;
      }
    }

    /// <remarks/>
    public string ulice {
      get {
        return this.uliceField;
      }
      set {
        this.uliceField = value;
      }
    }

    /// <remarks/>
    public string misto {
      get {
        return this.mistoField;
      }
      set {
        this.mistoField = value;
      }
    }

    /// <remarks/>
    public string psc {
      get {
        return this.pscField;
      }
      set {
        this.pscField = value;
      }
    }

    /// <remarks/>
    public string prijmeniJmeno {
      get {
        return this.prijmeniJmenoField;
      }
      set {
        this.prijmeniJmenoField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B")]
  public partial class stavSmlouvyICPICPPB2BOdpoved {
        private stavSmlouvyPZPTyp stavSmlouvyPZPField;

    private StavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;
    
    /// <remarks/>
    public stavSmlouvyPZPTyp stavSmlouvyPZP {
      get {
        return this.stavSmlouvyPZPField;
      }
      set {
        this.stavSmlouvyPZPField = value;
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
    public stavSmlouvyICPICPPB2BOdpoved Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((stavSmlouvyICPICPPB2BOdpoved)(this.results[0]));
      }
    }
  }
}
