namespace ECommunicationServer.Services.OvereniPoskytnutePeceWebReference {
  using System;
  using System.Web.Services;
  using System.Xml.Serialization;
  
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.vzp.cz/PovinneParametryB2B/1")]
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
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.vzp.cz/PovinneParametryB2B/1")]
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
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public enum dotazovanaPeceTypPeceEvidovana {
    
    /// <remarks/>
    X,
    
    /// <remarks/>
    A,
    
    /// <remarks/>
    N,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public enum lokalizaceTypKodKvadrantu {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("0")]
    Item0,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("1")]
    Item1,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2")]
    Item2,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("3")]
    Item3,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("4")]
    Item4,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("5")]
    Item5,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("6")]
    Item6,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("7")]
    Item7,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("8")]
    Item8,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("9")]
    Item9,
    
    /// <remarks/>
    A,
    
    /// <remarks/>
    B,
    
    /// <remarks/>
    C,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public enum lokalizaceTypKodZubu {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("0")]
    Item0,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("1")]
    Item1,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2")]
    Item2,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("3")]
    Item3,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("4")]
    Item4,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("5")]
    Item5,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("6")]
    Item6,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("7")]
    Item7,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("8")]
    Item8,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("9")]
    Item9,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public enum omezeniTypJednotka {
    
    /// <remarks/>
    D,
    
    /// <remarks/>
    M,
    
    /// <remarks/>
    C,
    
    /// <remarks/>
    R,
    
    /// <remarks/>
    Z,
    
    /// <remarks/>
    T,
    
    /// <remarks/>
    P,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public enum omezeniTypTyp {
    
    /// <remarks/>
    D,
    
    /// <remarks/>
    I,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
  public delegate void overeniPoskytnutePeceCompletedEventHandler(object sender, overeniPoskytnutePeceCompletedEventArgs e);
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public enum overeniPoskytnutePeceTeloTypSkupinaKoduPece {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("0")]
    Item0,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("1")]
    Item1,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("2")]
    Item2,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("3")]
    Item3,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("4")]
    Item4,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("5")]
    Item5,
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Web.Services.WebServiceBindingAttribute(Name="OvereniPoskytnutePeceB2BBinding", Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public partial class OvereniPoskytnutePeceB2B : WebReferences.EkrSoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback overeniPoskytnutePeceOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;

    /// <remarks/>
    public OvereniPoskytnutePeceB2B() {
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
    public event overeniPoskytnutePeceCompletedEventHandler overeniPoskytnutePeceCompleted;
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("overeniPoskytnutePece", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
    [return: System.Xml.Serialization.XmlElementAttribute("overeniPoskytnutePeceOdpoved", Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
    public overeniPoskytnutePeceOdpovedTyp overeniPoskytnutePece([System.Xml.Serialization.XmlElementAttribute(Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")] overeniPoskytnutePeceTyp overeniPoskytnutePeceDotaz) {
      object[] results = this.Invoke("overeniPoskytnutePece", new object[] {
            overeniPoskytnutePeceDotaz});
      return ((overeniPoskytnutePeceOdpovedTyp)(results[0]));
    }
    
    /// <remarks/>
    public void overeniPoskytnutePeceAsync(overeniPoskytnutePeceTyp overeniPoskytnutePeceDotaz) {
      this.overeniPoskytnutePeceAsync(overeniPoskytnutePeceDotaz, null);
    }
    
    /// <remarks/>
    public void overeniPoskytnutePeceAsync(overeniPoskytnutePeceTyp overeniPoskytnutePeceDotaz, object userState) {
      if ((this.overeniPoskytnutePeceOperationCompleted == null)) {
        this.overeniPoskytnutePeceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnovereniPoskytnutePeceOperationCompleted);
      }
      this.InvokeAsync("overeniPoskytnutePece", new object[] {
            overeniPoskytnutePeceDotaz}, this.overeniPoskytnutePeceOperationCompleted, userState);
    }
    
    private void OnovereniPoskytnutePeceOperationCompleted(object arg) {
      if ((this.overeniPoskytnutePeceCompleted != null)) {
        System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
        this.overeniPoskytnutePeceCompleted(this, new overeniPoskytnutePeceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public partial class overeniPoskytnutePeceTyp {
        private overeniPoskytnutePeceTeloTyp teloPozadavkuField;
    
    /// <remarks/>
    public overeniPoskytnutePeceTeloTyp teloPozadavku {
      get {
        return this.teloPozadavkuField;
      }
      set {
        this.teloPozadavkuField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public partial class overeniPoskytnutePeceTeloTyp {
        private string cisloPojistenceField;

    private string[] kodyPeceField;

    private lokalizaceTyp lokalizaceField;

    private overeniPoskytnutePeceTeloTypSkupinaKoduPece skupinaKoduPeceField;

    private bool skupinaKoduPeceSpecifiedField;
    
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
    [System.Xml.Serialization.XmlArrayItemAttribute("kodPece", IsNullable=false)]
    public string[] kodyPece {
      get {
        return this.kodyPeceField;
      }
      set {
        this.kodyPeceField = value;
      }
    }

    /// <remarks/>
    public lokalizaceTyp lokalizace {
      get {
        return this.lokalizaceField;
      }
      set {
        this.lokalizaceField = value;
      }
    }

    /// <remarks/>
    public overeniPoskytnutePeceTeloTypSkupinaKoduPece skupinaKoduPece {
      get {
        return this.skupinaKoduPeceField;
      }
      set {
        this.skupinaKoduPeceField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool skupinaKoduPeceSpecified {
      get {
        return this.skupinaKoduPeceSpecifiedField;
      }
      set {
        this.skupinaKoduPeceSpecifiedField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public partial class lokalizaceTyp {
        private lokalizaceTypKodKvadrantu kodKvadrantuField;

    private lokalizaceTypKodZubu kodZubuField;
    
    /// <remarks/>
    public lokalizaceTypKodKvadrantu kodKvadrantu {
      get {
        return this.kodKvadrantuField;
      }
      set {
        this.kodKvadrantuField = value;
      }
    }

    /// <remarks/>
    public lokalizaceTypKodZubu kodZubu {
      get {
        return this.kodZubuField;
      }
      set {
        this.kodZubuField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public partial class overeniPoskytnutePeceOdpovedTyp {
        private System.DateTime casOdpovediField;

    private bool casOdpovediSpecifiedField;

    private string idZpravyField;

    private string poradiOdpovediField;

    private StavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;

    private dotazovanaPeceTyp[] teloOdpovediField;
    
    /// <remarks/>
    public System.DateTime casOdpovedi {
      get {
        return this.casOdpovediField;
      }
      set {
        this.casOdpovediField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool casOdpovediSpecified {
      get {
        return this.casOdpovediSpecifiedField;
      }
      set {
        this.casOdpovediSpecifiedField = value;
      }
    }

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
    public string poradiOdpovedi {
      get {
        return this.poradiOdpovediField;
      }
      set {
        this.poradiOdpovediField = value;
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

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("teloOdpovedi")]
    public dotazovanaPeceTyp[] teloOdpovedi {
      get {
        return this.teloOdpovediField;
      }
      set {
        this.teloOdpovediField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public partial class dotazovanaPeceTyp {
        private string kodPeceField;

    private dotazovanaPeceTypPeceEvidovana peceEvidovanaField;

    private evidovanaPeceTyp[] evidovanaUznanaPeceField;
    
    /// <remarks/>
    public string kodPece {
      get {
        return this.kodPeceField;
      }
      set {
        this.kodPeceField = value;
      }
    }

    /// <remarks/>
    public dotazovanaPeceTypPeceEvidovana peceEvidovana {
      get {
        return this.peceEvidovanaField;
      }
      set {
        this.peceEvidovanaField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("evidovanaUznanaPece")]
    public evidovanaPeceTyp[] evidovanaUznanaPece {
      get {
        return this.evidovanaUznanaPeceField;
      }
      set {
        this.evidovanaUznanaPeceField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18047")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vzp.cz/Outcome/OvereniPoskytnutePece/1")]
  public partial class evidovanaPeceTyp {
        private System.DateTime datumProvedeniField;

    private string iczPoskytovateleField;

    private lokalizaceTyp lokalizaceField;

    private int mnozstviField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime datumProvedeni {
      get {
        return this.datumProvedeniField;
      }
      set {
        this.datumProvedeniField = value;
      }
    }

    /// <remarks/>
    public string iczPoskytovatele {
      get {
        return this.iczPoskytovateleField;
      }
      set {
        this.iczPoskytovateleField = value;
      }
    }

    /// <remarks/>
    public lokalizaceTyp lokalizace {
      get {
        return this.lokalizaceField;
      }
      set {
        this.lokalizaceField = value;
      }
    }

    /// <remarks/>
    public int mnozstvi {
      get {
        return this.mnozstviField;
      }
      set {
        this.mnozstviField = value;
      }
    }
  }
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class overeniPoskytnutePeceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    
    private object[] results;
    
    internal overeniPoskytnutePeceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
        base(exception, cancelled, userState) {
      this.results = results;
    }
    
    /// <remarks/>
    public overeniPoskytnutePeceOdpovedTyp Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((overeniPoskytnutePeceOdpovedTyp)(this.results[0]));
      }
    }
  }
}
