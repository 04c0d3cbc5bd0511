namespace ECommunicationServer.Persistence
{
  using System;
  using System.Data;
  using System.Diagnostics;

  /// <summary>
  /// Information about a cached record
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{Type} - {Key} - {ValidityDate}")]
  public sealed class CacheInfoRecord : ICacheInfoRecord
  {
    /// <summary>
    /// Unique identifier of the record (GUID)
    /// </summary>
    public string UniqueID { get; set; }

    /// <summary>
    /// Type of the record
    /// </summary>
    public RecordType Type { get; set; }

    /// <summary>
    /// Key of the record
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Date of validity (<c>null</c> if unlimited)
    /// </summary>
    public DateTime? ValidityDate { get; set; }

    /// <summary>
    /// Date of creation
    /// </summary>
    public DateTime Created { get; set; }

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
    /// User name of the current user
    /// </summary>
    public string GwUser { get; set; }

    /// <summary>
    /// Type-specific tag of the record
    /// </summary>
    public string Tag { get; set; }

    /// <summary>
    /// Fills the current <see cref="CacheInfoRecord"/> with data from a <see cref="IDataRecord"/> object.
    /// </summary>
    /// <param name="record">The <see cref="IDataRecord"/> object to copy from</param>
    public void Fill(IDataRecord record)
    {
      // Throws before any property is touched, so a null argument leaves the object unchanged.
      if (record == null)
      {
        throw new ArgumentNullException("record");
      }

      // Each of these column names must exist in the record, and they differ from the B2BResults
      // column names. If a later column fails to convert, the earlier properties have already been
      // overwritten.
      UniqueID = CacheRecord.ToString(record["UniqueID"]);
      Type = CacheRecord.ToRecordType(record["Type"]);
      Key = CacheRecord.ToString(record["Key"]);
      ValidityDate = CacheRecord.ToNullableDateTime(record["ValidityDate"]);
      Created = CacheRecord.ToDateTime(record["Created"]);
      Employee = CacheRecord.ToString(record["Employee"]);
      User = CacheRecord.ToString(record["User"]);
      Computer = CacheRecord.ToString(record["Computer"]);
      GwUser = CacheRecord.ToString(record["GwUser"]);
      Tag = CacheRecord.ToString(record["Tag"]);
    }

    /// <summary>
    /// Fills the current <see cref="CacheInfoRecord"/>
    /// with data from a <see cref="CacheRecord"/> object.
    /// </summary>
    /// <param name="record">The <see cref="CacheRecord"/> object to copy from</param>
    public void Fill(CacheRecord record)
    {
      if (record == null)
      {
        throw new ArgumentNullException("record");
      }

      // Copies every metadata field. Data is not copied because this type carries metadata only.
      UniqueID = record.UniqueID;
      Type = record.Type;
      Key = record.Key;
      ValidityDate = record.ValidityDate;
      Created = record.Created;
      Employee = record.Employee;
      User = record.User;
      Computer = record.Computer;
      GwUser = record.GwUser;
      Tag = record.Tag;
    }
  }
}
