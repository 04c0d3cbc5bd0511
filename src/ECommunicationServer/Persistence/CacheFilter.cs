namespace ECommunicationServer.Persistence
{
  using System;
  using System.IO;
  using System.Xml;
  using System.Xml.Serialization;
  using System.Xml.Schema;

  /// <summary>
  /// Represents a filter for the cached records. All fields are optional, 
  /// but at least on should be specified.
  /// </summary>
  [Serializable]
  [XmlRoot("CacheFilter", Namespace = "", IsNullable = false)]
  public class CacheFilter : IXmlSerializable
  {
    /// <summary>
    /// Returns a string representation of the filter
    /// </summary>
    public override string ToString()
    {
      // Fields appear in alphabetical order and null values render empty, so an empty filter gives
      // "CacheFilter^^^^^^^^".
      return string.Format("CacheFilter^{0}^{1}^{2}^{3}^{4}^{5}^{6}^{7}",
        Computer,
        Employee,
        Key,
        MinCreated,
        Type,
        UniqueID,
        User,
        ValidityDate); 
    }

    /// <summary>
    /// Unique identifier of the record (GUID)
    /// </summary>
    public string UniqueID { get; set; }

    /// <summary>
    /// Type of the record
    /// </summary>
    public RecordType? Type { get; set; }

    /// <summary>
    /// Key of the record
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Date of validity (<c>null</c> if unlimited)
    /// </summary>
    public DateTime? ValidityDate { get; set; }

    /// <summary>
    /// Inclusive date of minimum creation
    /// </summary>
    public DateTime? MinCreated { get; set; }

    /// <summary>
    /// User name of the employee who's requesting the record
    /// </summary>
    public string Employee { get; set; }

    /// <summary>
    /// User name of the client's current user
    /// </summary>
    public string User { get; set; }

    /// <summary>
    /// Computer name of the eKontrol client
    /// </summary>
    public string Computer { get; set; }

    /// <summary>
    /// Not supported.
    /// </summary>
    /// <returns><c>null</c></returns>
    XmlSchema IXmlSerializable.GetSchema()
    {
      // no need to implement this method
      return null;
    }

    /// <summary>
    /// Reads the information about the filter from an XML reader
    /// </summary>
    /// <param name="reader">The reader</param>
    /// <remarks>Use the <see cref="XmlSerializer"/> class to run this method</remarks>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    void IXmlSerializable.ReadXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("reader");
      }

      XmlNodeType nodeType = reader.MoveToContent();

      if (nodeType != XmlNodeType.Element)
      {
        throw new InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
      }

      // These are captured before ReadStartElement. An empty element has no end tag to consume,
      // and the depth marks where the child loop stops.
      bool isEmpty = reader.IsEmptyElement;
      int depth = reader.Depth;

      // All fields are reset so that elements missing from the XML do not keep values from an
      // earlier read.
      UniqueID = null;
      Type = null;
      Key = null;
      ValidityDate = null;
      MinCreated = null;
      Employee = null;
      User = null;
      Computer = null;

      reader.ReadStartElement();

      if (!isEmpty)
      {
        // ReadElementContentAsString and Skip already advance to the next node. Read is called
        // only when not on an element, so a directly following sibling is not skipped.
        while (reader.Depth > depth && (reader.NodeType == XmlNodeType.Element || reader.Read()))
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            switch (reader.LocalName)
            {
              case "UniqueID":
                UniqueID = reader.ReadElementContentAsString();
                break;

              case "Type":
                // Enum.Parse is case-sensitive, accepts names or numeric text, and throws
                // ArgumentException for unknown values.
                Type = (RecordType)Enum.Parse(typeof(RecordType), reader.ReadElementContentAsString());
                break;

              case "Key":
                Key = reader.ReadElementContentAsString();
                break;

              case "ValidityDate":
                // Local mode converts UTC or offset values to local time.
                ValidityDate = XmlConvert.ToDateTime(reader.ReadElementContentAsString(), XmlDateTimeSerializationMode.Local);
                break;

              case "MinCreated":
                MinCreated = XmlConvert.ToDateTime(reader.ReadElementContentAsString(), XmlDateTimeSerializationMode.Local);
                break;

              case "Employee":
                Employee = reader.ReadElementContentAsString();
                break;

              case "User":
                User = reader.ReadElementContentAsString();
                break;

              case "Computer":
                Computer = reader.ReadElementContentAsString();
                break;

              default:
                // Unknown elements are skipped with their content, so extra elements do not make
                // reading fail.
                reader.Skip();
                break;
            }
          }
        }

        nodeType = reader.MoveToContent();

        if (nodeType == XmlNodeType.EndElement)
        {
          // Consuming the closing tag leaves the caller's reader positioned after the filter
          // element.
          reader.ReadEndElement();
        }
      }
    }

    /// <summary>
    /// Writes the information about the filter to an XML writer
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <remarks>Use the <see cref="XmlSerializer"/> class to run this method</remarks>
    /// <exception cref="ArgumentNullException">writer is null</exception>
    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }

      // Empty strings are not written and read back as null. CreateWhereClause treats both as no
      // condition.
      if (!string.IsNullOrEmpty(UniqueID))
      {
        writer.WriteElementString("UniqueID", UniqueID);
      }

      if (Type.HasValue)
      {
        writer.WriteElementString("Type", Type.Value.ToString());
      }

      if (!string.IsNullOrEmpty(Key))
      {
        writer.WriteElementString("Key", Key);
      }

      if (ValidityDate.HasValue)
      {
        // Only the date is written, so the time of day is lost and the value reads back as
        // midnight of that day.
        writer.WriteElementString("ValidityDate", 
          XmlConvert.ToString(ValidityDate.Value, "yyyy-MM-dd"));
      }

      if (MinCreated.HasValue)
      {
        writer.WriteElementString("MinCreated", 
          XmlConvert.ToString(MinCreated.Value, XmlDateTimeSerializationMode.Local));
      }

      if (!string.IsNullOrEmpty(Employee))
      {
        writer.WriteElementString("Employee", Employee);
      }

      if (!string.IsNullOrEmpty(User))
      {
        writer.WriteElementString("User", User);
      }

      if (!string.IsNullOrEmpty(Computer))
      {
        writer.WriteElementString("Computer", Computer);
      }
    }
  }
}
