namespace ECommunicationServer.Services.RegistracePojistenceWebReference {
  using System;
  using System.Web.Services;
  using System.Xml.Serialization;
  
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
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
    [System.Xml.Serialization.XmlEnumAttribute("-4")]
    ItemM4 = -4,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-9")]
    ItemM9 = -9,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-10")]
    ItemM10 = -10,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
  public delegate void processCompletedEventHandler(object sender, processCompletedEventArgs e);
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
  public enum registracePojistenceTypKodOdbornosti {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("001")]
    Item001,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("002")]
    Item002,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("014")]
    Item014,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("603")]
    Item603,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Web.Services.WebServiceBindingAttribute(Name="RegistracePojistencePZSB2BBinding", Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
  public partial class RegistracePojistencePZSB2B : WebReferences.EkrSoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback processOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;

    /// <remarks/>
    public RegistracePojistencePZSB2B() {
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
    [return: System.Xml.Serialization.XmlElementAttribute("registracePojistencePZSB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
    public registracePojistenceResponse process([System.Xml.Serialization.XmlElementAttribute(Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")] registracePojistenceTyp registracePojistencePZSB2BDotaz) {
      object[] results = this.Invoke("process", new object[] {
            registracePojistencePZSB2BDotaz});
      return ((registracePojistenceResponse)(results[0]));
    }
    
    /// <remarks/>
    public void processAsync(registracePojistenceTyp registracePojistencePZSB2BDotaz) {
      this.processAsync(registracePojistencePZSB2BDotaz, null);
    }
    
    /// <remarks/>
    public void processAsync(registracePojistenceTyp registracePojistencePZSB2BDotaz, object userState) {
      if ((this.processOperationCompleted == null)) {
        this.processOperationCompleted = new System.Threading.SendOrPostCallback(this.OnprocessOperationCompleted);
      }
      this.InvokeAsync("process", new object[] {
            registracePojistencePZSB2BDotaz}, this.processOperationCompleted, userState);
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
  public partial class registracePojistenceTyp {
        private string cisloPojistenceField;

    private System.DateTime kDatuField;

    private bool kDatuSpecifiedField;

    private registracePojistenceTypKodOdbornosti[] seznamOdbornostiField;
    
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
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool kDatuSpecified {
      get {
        return this.kDatuSpecifiedField;
      }
      set {
        this.kDatuSpecifiedField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("kodOdbornosti", IsNullable=false)]
    public registracePojistenceTypKodOdbornosti[] seznamOdbornosti {
      get {
        return this.seznamOdbornostiField;
      }
      set {
        this.seznamOdbornostiField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
  public partial class kodNazevTyp {
        private string kodField;

    private string nazevField;
    
    /// <remarks/>
    public string kod {
      get {
        return this.kodField;
      }
      set {
        this.kodField = value;
      }
    }

    /// <remarks/>
    public string nazev {
      get {
        return this.nazevField;
      }
      set {
        this.nazevField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
  public partial class kodZkratkaTyp {
        private string kodField;

    private string zkratkaField;
    
    /// <remarks/>
    public string kod {
      get {
        return this.kodField;
      }
      set {
        this.kodField = value;
      }
    }

    /// <remarks/>
    public string zkratka {
      get {
        return this.zkratkaField;
      }
      set {
        this.zkratkaField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
  public partial class odbornostTyp {
        private string iCZField;

    private string iCPField;

    private string nazevICPField;

    private string nazevSZZField;

    private kodZkratkaTyp zdravotniPojistovnaField;

    private kodNazevTyp odbornostField;

    private System.DateTime datumRegistraceField;

    private System.DateTime datumZahajeniField;

    private System.DateTime datumUkonceniField;
    
    /// <remarks/>
    public string ICZ {
      get {
        return this.iCZField;
      }
      set {
        this.iCZField = value;
      }
    }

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
    public string nazevICP {
      get {
        return this.nazevICPField;
      }
      set {
        this.nazevICPField = value;
      }
    }

    /// <remarks/>
    public string nazevSZZ {
      get {
        return this.nazevSZZField;
      }
      set {
        this.nazevSZZField = value;
      }
    }

    /// <remarks/>
    public kodZkratkaTyp zdravotniPojistovna {
      get {
        return this.zdravotniPojistovnaField;
      }
      set {
        this.zdravotniPojistovnaField = value;
      }
    }

    /// <remarks/>
    public kodNazevTyp odbornost {
      get {
        return this.odbornostField;
      }
      set {
        this.odbornostField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime datumRegistrace {
      get {
        return this.datumRegistraceField;
      }
      set {
        this.datumRegistraceField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime datumZahajeni {
      get {
        return this.datumZahajeniField;
      }
      set {
        this.datumZahajeniField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime datumUkonceni {
      get {
        return this.datumUkonceniField;
      }
      set {
        this.datumUkonceniField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1")]
  public partial class registracePojistenceResponse {
        private string idZpravyField;

    private string cisloPojistenceField;

    private odbornostTyp[] seznamOdbornostiField;

    private StavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;
    
    /// <remarks/>
    public string idZpravy {
      get {
        return this.idZpravyField;
      }
      set {
        this.idZpravyField = value;
      }
    }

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
    [System.Xml.Serialization.XmlArrayItemAttribute("odbornost", IsNullable=false)]
    public odbornostTyp[] seznamOdbornosti {
      get {
        return this.seznamOdbornostiField;
      }
      set {
        this.seznamOdbornostiField = value;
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
    public registracePojistenceResponse Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((registracePojistenceResponse)(this.results[0]));
      }
    }
  }
}
