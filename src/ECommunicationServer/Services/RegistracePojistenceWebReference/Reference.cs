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
}
