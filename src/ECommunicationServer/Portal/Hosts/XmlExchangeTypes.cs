/*
 * Defines the types that carry data in and out of WcfHost operations. Each one serializes itself
 * through IXmlSerializable and names its schema type through an XmlSchemaProvider method. WcfDate
 * maps a DateTime to xs:date, and RoleWrapper maps a Role to its name. CallContextWrapper and
 * ServerSettingsWrapper carry mutable inner objects in both directions. The three output wrappers
 * are write-only: they serialize a web-reference response with XmlPersistor, drop certain
 * namespace declarations and re-emit the result in the host namespace. Apart from xs:date, every
 * schema type named here comes from WcfHost.XmlSchema.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using CGM.Tools.Helpers;
using ECommunicationServer.Auth;
using ECommunicationServer.Configuration;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;

namespace ECommunicationServer.Portal.Hosts
{
  /// <summary>
  /// Being a struct, an unset WcfDate holds default(DateTime), which WcfHost treats as a missing
  /// date.
  /// </summary>
  [XmlSchemaProvider("GetXmlSchema")]
  public struct WcfDate:
    IXmlSerializable
  {
    public WcfDate(DateTime dt)
    {
      _value = dt;
    }

    DateTime _value;
    DateTime Value 
    { 
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// xs:date is a built-in type, so no schema has to be added to the set.
    /// </summary>
    public static XmlQualifiedName GetXmlSchema(XmlSchemaSet xs)
    {
      // For imported types
      return new XmlQualifiedName("date", "http://www.w3.org/2001/XMLSchema");
    }

    /// <summary>
    /// The schema type comes from the XmlSchemaProvider method, so GetSchema is not used to
    /// describe it and returns null.
    /// </summary>
    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }
      // An attribute's text is read from reader.Value without consuming anything, while element
      // content is read and consumed. RoundtripKind keeps any UTC or offset marker in the
      // resulting DateTime Kind.
      if (reader.NodeType == XmlNodeType.Attribute)
      {
        Value = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.RoundtripKind);
      }
      else
      {
        Value = reader.ReadElementContentAsDateTime();
      }
    }

    public void WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      // Only the date part is written, so time of day and Kind are lost when a value goes out.
      writer.WriteValue(Value.ToString("yyyy-MM-dd"));
    }

    public override string ToString()
    {
      return Value.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// Lets WcfHost compare a WcfDate directly with DateTime values and assign it to DateTime
    /// request fields.
    /// </summary>
    public static implicit operator DateTime(WcfDate date)
    {
      return date.Value;
    }
  }

  /// <summary>
  /// Serializes a Role as its enum member name, using the schema's Role type.
  /// </summary>
  [XmlSchemaProvider("GetXmlSchema")]
  public struct RoleWrapper:
    IXmlSerializable
  {
    public RoleWrapper(Role value)
    {
      _value = value;
    }

    Role _value;
    Role Value 
    { 
      get { return _value; } 
      set { _value = value; } 
    }

    internal static XmlQualifiedName GetXmlSchema(XmlSchemaSet schemaSet)
    {
      schemaSet.Add(WcfHost.XmlSchema);
      return new XmlQualifiedName("Role", WcfHost.NAMESPACE);
    }

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
    {
      return null;
    }

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }
      // The text is parsed case-sensitively. Enum.Parse also accepts numeric strings, and any text
      // that is neither a member name nor a number throws.
      string value = (reader.NodeType == XmlNodeType.Attribute) ? reader.Value : reader.ReadElementContentAsString();
      Value = (Role)Enum.Parse(typeof(Role), value, false);
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      writer.WriteValue(Value.ToString());
    }

    public override string ToString()
    {
      return Value.ToString();
    }

    public static implicit operator Role(RoleWrapper wrapper)
    {
      return wrapper.Value;
    }

    public static implicit operator RoleWrapper(Role role)
    {
      return new RoleWrapper(role);
    }
  }

  /// <summary>
  /// Carries a CallContext over the wire. The properties read and write InnerContext directly, so
  /// they need it set. They are XmlIgnore because ReadXml and WriteXml handle the content.
  /// </summary>
  [XmlSchemaProvider("GetXmlSchema")]
  public class CallContextWrapper:
    IXmlSerializable
  {
    /// <summary>
    /// Serializers reach this constructor through reflection; error: true turns any direct call in
    /// code into a compile error.
    /// </summary>
    [Obsolete("Do not use. Just for XML serialization purposes.", true)]
    public CallContextWrapper()
    {}

    internal CallContextWrapper(CallContext context)
    {
      InnerContext = context;
    }

    internal CallContext InnerContext { get; set; }

    [XmlIgnore]
    public string Employee
    {
      get { return InnerContext.Employee; }
      set { InnerContext.Employee = value; }
    }
    [XmlIgnore]
    public string User
    {
      get { return InnerContext.User; }
      set { InnerContext.User = value; }
    }
    [XmlIgnore]
    public string ComputerName
    {
      get { return InnerContext.ComputerName; }
      set { InnerContext.ComputerName = value; }
    }
    /// <summary>
    /// AisDbId has no field of its own. It is stored among the context's named values, so on the
    /// wire it travels as a param entry.
    /// </summary>
    [XmlIgnore]
    public string AisDbId
    {
      get { return (string)InnerContext["AisDbId"]; }
      set { InnerContext["AisDbId"] = value; }
    }
    

    public static XmlQualifiedName GetXmlSchema(XmlSchemaSet schemaSet)
    {
      // Adds the embedded schema so that metadata can resolve the CallContext type named here.
      schemaSet.Add(WcfHost.XmlSchema);
      return new XmlQualifiedName("CallContext", WcfHost.NAMESPACE);
    }

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
    {
      return WcfHost.XmlSchema;
    }

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }
      // Move to first element
      XmlNodeType nodeType = reader.MoveToContent();
      if (nodeType != XmlNodeType.Element)
      {
        throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
      }
      bool isEmptyElem = reader.IsEmptyElement;
      int depth = reader.Depth;
      // A new CallContext replaces any previous InnerContext, so fields absent from the XML end up
      // unset rather than keeping old values.
      CallContext ctx = new CallContext();
      // On an empty element, ReadStartElement consumes the whole element. That is why the empty
      // flag is captured beforehand and no end tag is read afterwards.
      reader.ReadStartElement(); 
      if (!isEmptyElem)
      {
        // Read properties
        while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            switch (reader.LocalName)
            {
              case "Employee":
                ctx.Employee = reader.ReadElementContentAsString();
                break;
              case "User":
                ctx.User = reader.ReadElementContentAsString();
                break;
              case "ComputerName":
                ctx.ComputerName = reader.ReadElementContentAsString();
                break;
              case "Params":
                ReadParams(reader, ctx);
                break;
              // Unknown elements are skipped with their subtrees, so extra fields in the input are
              // tolerated.
              default:
                reader.Skip();
                break;
            }
          }
        }
        // Move to end of current element
        nodeType = reader.MoveToContent();
        if (nodeType == XmlNodeType.EndElement)
        {
          reader.ReadEndElement();
        }
      }
      InnerContext = ctx;
    }

    /// <summary>
    /// Uses the same reading pattern as ReadXml, applied to the Params element: each param child
    /// adds its name and value attributes to the context.
    /// </summary>
    static void ReadParams(XmlReader reader, CallContext ctx)
    {
      XmlNodeType nodeType = reader.MoveToContent();
      if (nodeType != XmlNodeType.Element)
      {
        throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
      }
      bool isEmptyElem = reader.IsEmptyElement;
      int depth = reader.Depth;
      reader.ReadStartElement(); 
      if (!isEmptyElem)
      {
        // Read individual params
        while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            if (reader.LocalName == "param")
            {
              string name = reader.GetAttribute("name");
              string val = reader.GetAttribute("value");
              // A param missing either attribute is ignored rather than failing the whole read.
              if (name != null && val != null)
              {
                ctx[name] = val;
              }
              // GetAttribute does not move the reader, so Skip is needed to pass over the param
              // element and any children.
              reader.Skip();
            }
            else
            {
              reader.Skip();
            }
          }
        }
        // Move to end of current element
        nodeType = reader.MoveToContent();
        if (nodeType == XmlNodeType.EndElement)
        {
          reader.ReadEndElement();
        }
      }
    }

    /// <summary>
    /// Writes only child elements, because the enclosing element is written by the serializer; this
    /// matches what ReadXml expects. With no InnerContext nothing is written, and reading that back
    /// gives an empty context.
    /// </summary>
    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      if (InnerContext != null)
      {
        if (InnerContext.Employee != null)
        {
          writer.WriteElementString("Employee", InnerContext.Employee);
        }
        if (InnerContext.User != null)
        {
          writer.WriteElementString("User", InnerContext.User);
        }
        if (InnerContext.ComputerName != null)
        {
          writer.WriteElementString("ComputerName", InnerContext.ComputerName);
        }
        // Null fields and an empty Params collection are left out entirely rather than written as
        // empty elements.
        if (InnerContext.Params.Count > 0)
        {
          writer.WriteStartElement("Params");
          foreach (string key in InnerContext.Params.Keys)
          {
            // Only string values can be written as attributes. Other values are dropped and do not
            // survive a round trip.
            string val = InnerContext.Params[key] as string;
            if (val != null)
            {
              writer.WriteStartElement("param");
              writer.WriteAttributeString("name", key);
              writer.WriteAttributeString("value", val);
              writer.WriteEndElement();
            }
          }
          writer.WriteEndElement();
        }
      }
    }
  }

  /// <summary>
  /// Passes the XML straight through to ServerSettings' own IXmlSerializable implementation.
  /// </summary>
  [XmlSchemaProvider("GetXmlSchema")]
  public class ServerSettingsWrapper:
    IXmlSerializable
  {
    [Obsolete("Do not use. Just for XML serialization purposes.", true)]
    public ServerSettingsWrapper()
    {}

    public ServerSettingsWrapper(ServerSettings settings)
    {
      InnerSettings = settings;
    }

    internal ServerSettings InnerSettings { get; set; }

    internal static XmlQualifiedName GetXmlSchema(XmlSchemaSet schemaSet)
    {
      schemaSet.Add(WcfHost.XmlSchema);
      return new XmlQualifiedName("ServerSettings", WcfHost.NAMESPACE);
    }

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
    {
      return WcfHost.XmlSchema;
    }

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }
      // Reading creates the inner settings on demand. Writing with no inner settings leaves the
      // element empty.
      if (InnerSettings == null)
      {
        InnerSettings = new ServerSettings();
      }
      ((IXmlSerializable)InnerSettings).ReadXml(reader);
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      if (InnerSettings != null)
      {
        ((IXmlSerializable)InnerSettings).WriteXml(writer);
      }
    }
  }

  /// <summary>
  /// Response-only: ReadXml throws, so this type can be sent to clients but cannot be accepted as
  /// input.
  /// </summary>
  [XmlSchemaProvider("GetXmlSchema")]
  public class stavPojisteniB2BOutputWrapper : IXmlSerializable
  {
    [Obsolete("Do not use. Just for XML serialization purposes.", true)]
    public stavPojisteniB2BOutputWrapper()
    { }
    public stavPojisteniB2BOutputWrapper(stavPojisteniB2BOdpoved inner)
    {
      // The constructor refuses null. The null check in WriteXml covers a value assigned later
      // through the public setter.
      if (inner == null)
      {
        throw new ArgumentNullException("inner");
      }
      Inner = inner;
    }

    [MessageBodyMember(Order = 10)]
    public stavPojisteniB2BOdpoved Inner { get; set; }

    internal static XmlQualifiedName GetXmlSchema(XmlSchemaSet schemaSet)
    {
      schemaSet.Add(WcfHost.XmlSchema);
      return new XmlQualifiedName("stavPojisteniB2BOutputWrapper", WcfHost.NAMESPACE);
    }

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return WcfHost.XmlSchema;
    }
    public void ReadXml(XmlReader reader)
    {
      throw new NotSupportedException();
    }
    public void WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      if (Inner != null)
      {
        // The XML declaration is omitted because the text is wrapped inside another element below,
        // where a declaration would be invalid.
        string content = new XmlPersistor<stavPojisteniB2BOdpoved>(Inner) { OmitXmlDeclaration = true }.ToXml();
        // Removes each xmlns declaration, default or prefixed, whose URI contains the marker text,
        // along with its leading whitespace. Elements that relied on such a default declaration
        // are left without a namespace of their own.
        content = Regex.Replace(content, @"\sxmlns(:[^=]+)?\s*=\s*""[^""]*gemsystem[^""]*""", string.Empty);
        // The R wrapper declares NAMESPACE as its default namespace, so those now unqualified
        // elements pick up the host namespace when the text is parsed.
        content = "<R xmlns=\"" + WcfHost.NAMESPACE + "\">" + content + "</R>";
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(content);
        // FirstChild is R, and its FirstChild is the response element. Only the re-namespaced
        // response is written; R never reaches the output.
        doc.FirstChild.FirstChild.WriteTo(writer);
      }
    }
  }

  /// <summary>
  /// Write-only wrapper for stavSmlouvyICPICPPB2BOdpoved, built the same way as
  /// stavPojisteniB2BOutputWrapper.
  /// </summary>
  [XmlSchemaProvider("GetXmlSchema")]
  public class stavSmlouvyICPICPPB2BOutputWrapper : IXmlSerializable
  {
    [Obsolete("Do not use. Just for XML serialization purposes.", true)]
    public stavSmlouvyICPICPPB2BOutputWrapper()
    { }
    public stavSmlouvyICPICPPB2BOutputWrapper(stavSmlouvyICPICPPB2BOdpoved inner)
    {
      if (inner == null)
      {
        throw new ArgumentNullException("inner");
      }
      Inner = inner;
    }

    [MessageBodyMember(Order = 10)]
    public stavSmlouvyICPICPPB2BOdpoved Inner { get; set; }

    internal static XmlQualifiedName GetXmlSchema(XmlSchemaSet schemaSet)
    {
      schemaSet.Add(WcfHost.XmlSchema);
      return new XmlQualifiedName("stavSmlouvyICPICPPB2BOutputWrapper", WcfHost.NAMESPACE);
    }

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return WcfHost.XmlSchema;
    }
    public void ReadXml(XmlReader reader)
    {
      throw new NotSupportedException();
    }
    public void WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      if (Inner != null)
      {
        string content = new XmlPersistor<stavSmlouvyICPICPPB2BOdpoved>(Inner) { OmitXmlDeclaration = true }.ToXml();
        // The same marker-based stripping and R wrapping move this response into the host
        // namespace.
        content = Regex.Replace(content, @"\sxmlns(:[^=]+)?\s*=\s*""[^""]*gemsystem[^""]*""", string.Empty);
        content = "<R xmlns=\"" + WcfHost.NAMESPACE + "\">" + content + "</R>";
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(content);
        doc.FirstChild.FirstChild.WriteTo(writer);
      }
    }
  }

  /// <summary>
  /// Write-only wrapper for kapitacniRegistraceResponse, following the same pattern as the other
  /// two output wrappers.
  /// </summary>
  [XmlSchemaProvider("GetXmlSchema")]
  public class kapitacniRegistraceOutputWrapper : IXmlSerializable
  {
    [Obsolete("Do not use. Just for XML serialization purposes.", true)]
    public kapitacniRegistraceOutputWrapper()
    { }
    public kapitacniRegistraceOutputWrapper(kapitacniRegistraceResponse inner)
    {
      if (inner == null)
      {
        throw new ArgumentNullException("inner");
      }
      Inner = inner;
    }

    [MessageBodyMember(Order = 10)]
    public kapitacniRegistraceResponse Inner { get; set; }

    internal static XmlQualifiedName GetXmlSchema(XmlSchemaSet schemaSet)
    {
      schemaSet.Add(WcfHost.XmlSchema);
      return new XmlQualifiedName("kapitacniRegistraceOutputWrapper", WcfHost.NAMESPACE);
    }

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return WcfHost.XmlSchema;
    }
    public void ReadXml(XmlReader reader)
    {
      throw new NotSupportedException();
    }
    public void WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }
      if (Inner != null)
      {
        string content = new XmlPersistor<kapitacniRegistraceResponse>(Inner) { OmitXmlDeclaration = true }.ToXml();
        // The stripping must come before the wrapping. An element still declaring its own default
        // namespace would not inherit NAMESPACE from R.
        content = Regex.Replace(content, @"\sxmlns(:[^=]+)?\s*=\s*""[^""]*gemsystem[^""]*""", string.Empty);
        content = "<R xmlns=\"" + WcfHost.NAMESPACE + "\">" + content + "</R>";
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(content);
        doc.FirstChild.FirstChild.WriteTo(writer);
      }
    }
  }
}
