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
}
