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
}
