namespace ECommunicationServer.Persistence
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Diagnostics.CodeAnalysis;
  using System.Data;
  using System.Data.SqlClient;

  /// <summary>
  /// Persists data to a Microsoft SQL Server database
  /// </summary>
  public class MSSQLServerPersistor : IEKontrolPersistor
  {
    /// <summary>
    /// Connection string to the database
    /// </summary>
    string _connectionString;

    /// <summary>
    /// Initializes the persistor
    /// </summary>
    /// <param name="connectionString">The connection string for the database connection</param>
    public void Initialize(string connectionString)
    {
      if (string.IsNullOrEmpty(connectionString))
      {
        throw new ArgumentNullException("connectionString");
      }

      // The string is cleared before the test connection. If Open fails, the persistor is left
      // uninitialized instead of keeping an earlier string.
      _connectionString = null;

      // Opening and disposing a connection checks the string and reachability up front. Any
      // exception from Open reaches the caller.
      using (SqlConnection con = new SqlConnection(connectionString))
      {
        con.Open();
      }

      _connectionString = connectionString;
    }

    /// <summary>
    /// Arbitrary object that is stored in the DatabaseConnection response header field if set.
    /// </summary>
    object IEKontrolPersistor.DatabaseConnectionObject { get; set; }

    #region cache records

    /// <summary>
    /// Loads all <see cref="CacheRecord"/> objects that match a filter
    /// </summary>
    /// <param name="filter">The filter by which to load the records</param>
    /// <returns>An array of <see cref="CacheRecord"/> objects (possibly 0-length)</returns>
    /// <exception cref="InvalidOperationException">The persistor has not been initialized</exception>
    public CacheRecord[] LoadCacheRecords(CacheFilter filter)
    {
      if (string.IsNullOrEmpty(_connectionString))
      {
        throw new InvalidOperationException("The persistor has not been initialized.");
      }

      // B2BResults has no Tag column, so loaded records always carry Tag = null.
      string query = "SELECT GUID, TypPozadavku, Klic, Datum, DateCreated, Data, Employee, [User], Computer, GwUser FROM B2BResults";
      List<CacheRecord> records = new List<CacheRecord>();

      using (SqlConnection con = new SqlConnection(_connectionString))
      {
        con.Open();

        using (SqlTransaction trans = con.BeginTransaction())
        {
          // The command must exist before the WHERE clause is built, because CreateWhereClause
          // adds its parameters to cmd.Parameters. CommandText is then replaced with the extended
          // query.
          using (SqlCommand cmd = new SqlCommand(query, con, trans))
          {
            string whereClause = CreateWhereClause(filter, cmd);
            // A null filter, or one with no usable fields, adds no WHERE, so every row is
            // returned.
            if (!string.IsNullOrEmpty(whereClause))
            {
              query += " WHERE " + whereClause;
            }

            cmd.CommandText = query;
            
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
              while (reader.Read())
              {
                CacheRecord record = new CacheRecord();
                // The "N" format gives 32 hex digits without hyphens, a form CreateWhereClause can
                // parse back.
                record.UniqueID = ((Guid)reader["GUID"]).ToString("N");
                // These casts throw InvalidCastException if GUID, TypPozadavku or Data is NULL,
                // and one such row aborts the whole load.
                record.Type = (RecordType)(int)reader["TypPozadavku"];
                record.Key = reader["Klic"].ToString();
                record.ValidityDate = GetNullableDateTime(reader["Datum"]);
                record.Created = GetDateTime(reader["DateCreated"]);
                record.Data = (byte[])reader["Data"];
                // DBNull.ToString() returns an empty string, so a name saved as NULL loads as ""
                // rather than null.
                record.Employee = reader["Employee"].ToString();
                record.User = reader["User"].ToString();
                record.Computer = reader["Computer"].ToString();
                record.GwUser = reader["GwUser"].ToString();
                record.Tag = null;
                
                records.Add(record);
              }
            }
          }
          // The reader is disposed before Commit because SqlClient will not commit while a data
          // reader is open on the connection.
          trans.Commit();
        }
      }
      return records.ToArray();
    }

    /// <summary>
    /// Loads all <see cref="CacheInfoRecord"/> objects that match a filter
    /// </summary>
    /// <param name="filter">The filter by which to load the records</param>
    /// <returns>An array of <see cref="CacheInfoRecord"/> objects (possibly 0-length)</returns>
    /// <exception cref="InvalidOperationException">The persistor has not been initialized</exception>
    public CacheInfoRecord[] LoadCacheInfoRecords(CacheFilter filter)
    {
      if (string.IsNullOrEmpty(_connectionString))
      {
        throw new InvalidOperationException("The persistor has not been initialized.");
      }

      // This is the same query as LoadCacheRecords without the Data column, so payloads are not
      // read when only metadata is needed.
      string query = "SELECT GUID, TypPozadavku, Klic, Datum, DateCreated, Employee, [User], Computer, GwUser FROM B2BResults";
      List<CacheInfoRecord> records = new List<CacheInfoRecord>();

      using (SqlConnection con = new SqlConnection(_connectionString))
      {
        con.Open();

        using (SqlTransaction trans = con.BeginTransaction())
        {
          using (SqlCommand cmd = new SqlCommand(query, con, trans))
          {
            string whereClause = CreateWhereClause(filter, cmd);
            if (!string.IsNullOrEmpty(whereClause))
            {
              query += " WHERE " + whereClause;
            }

            cmd.CommandText = query;

            using (SqlDataReader reader = cmd.ExecuteReader())
            {
              while (reader.Read())
              {
                CacheInfoRecord record = new CacheInfoRecord();
                record.UniqueID = ((Guid)reader["GUID"]).ToString("N");
                record.Type = (RecordType)(int)reader["TypPozadavku"];
                record.Key = reader["Klic"].ToString();
                record.ValidityDate = GetNullableDateTime(reader["Datum"]);
                record.Created = GetDateTime(reader["DateCreated"]);
                record.Employee = reader["Employee"].ToString();
                record.User = reader["User"].ToString();
                record.Computer = reader["Computer"].ToString();
                record.GwUser = reader["GwUser"].ToString();
                record.Tag = null;

                records.Add(record);
              }
            }
          }
          trans.Commit();
        }
      }
      return records.ToArray();
    }

    /// <summary>
    /// Saves a <see cref="CacheRecord"/> to persistent storage
    /// </summary>
    /// <param name="record">The <see cref="CacheRecord"/> to save</param>
    /// <exception cref="ArgumentNullException">The record is not specified (<c>null</c>)</exception>
    /// <exception cref="ArgumentException">The record is not valid - some field is not specified</exception>
    /// <exception cref="InvalidOperationException">The persistor has not been initialized</exception>
    public void SaveCacheRecord(CacheRecord record)
    {
      if (record == null)
      {
        throw new ArgumentNullException("record");
      }

      // Only records with a key, a validity date and data can be saved, so unlimited validity
      // (null) is rejected here. Arguments are checked before initialization, so argument errors
      // are reported first.
      if (string.IsNullOrEmpty(record.Key))
      {
        throw new ArgumentException("Save of records with Key = null is not supported.", "record");
      }

      if (!record.ValidityDate.HasValue)
      {
        throw new ArgumentException("Save of records with ValidityDate = null is not supported.", "record");
      }

      if (record.Data == null)
      {
        throw new ArgumentException("Save of records without Data is not supported.", "record");
      }

      if (string.IsNullOrEmpty(_connectionString))
      {
        throw new InvalidOperationException("The persistor has not been initialized.");
      }

      // GUID and Tag are not written. The record's UniqueID is ignored, and the GUID seen by later
      // loads comes from the table.
      const string query = "INSERT INTO B2BResults(TypPozadavku, Klic, Datum, DateCreated, Data, Employee, [User], Computer, GwUser) VALUES(@TypPozadavku, @Klic, @Datum, @DateCreated, @Data, @Employee, @User, @Computer, @GwUser)";

      using (SqlConnection con = new SqlConnection(_connectionString))
      {
        con.Open();
        using (SqlTransaction trans = con.BeginTransaction())
        {
          using (SqlCommand cmd = new SqlCommand(query, con, trans))
          {
            cmd.Parameters.AddWithValue("@TypPozadavku", (int)record.Type);
            cmd.Parameters.AddWithValue("@Klic", record.Key);
            cmd.Parameters.Add("@Datum", SqlDbType.DateTime).Value = (object)record.ValidityDate ?? DBNull.Value;
            cmd.Parameters.AddWithValue("@DateCreated", record.Created);
            cmd.Parameters.AddWithValue("@Data", record.Data);
            // A null name is stored as SQL NULL and comes back as an empty string on load.
            cmd.Parameters.Add("@Employee", SqlDbType.NVarChar).Value = record.Employee ?? (object)DBNull.Value;
            cmd.Parameters.Add("@User", SqlDbType.NVarChar).Value = record.User ?? (object)DBNull.Value;
            cmd.Parameters.Add("@Computer", SqlDbType.NVarChar).Value = record.Computer ?? (object)DBNull.Value;
            cmd.Parameters.Add("@GwUser", SqlDbType.NVarChar).Value = record.GwUser ?? (object)DBNull.Value;
            
            cmd.ExecuteNonQuery();
          }
          trans.Commit();
        }
      }
    }

    #endregion cache records

    #region server settings

    /// <summary>
    /// Loads the XML that represents the server settings.
    /// </summary>
    /// <returns>XML representation of the server settings.</returns>
    /// <exception cref="InvalidOperationException">The persistor has not been initialized</exception>
    public string LoadServerSettingsXml()
    {
      if (string.IsNullOrEmpty(_connectionString))
      {
        throw new InvalidOperationException("The persistor has not been initialized.");
      }

      string result = null;
      const string query = "SELECT [Value] FROM AppConfig WHERE [Name] = 'eKontrolServerSettings'";

      using (SqlConnection con = new SqlConnection(_connectionString))
      {
        con.Open();

        using (SqlTransaction trans = con.BeginTransaction())
        {
          using (SqlCommand cmd = new SqlCommand(query, con, trans))
          {
            object val = cmd.ExecuteScalar();
            // ExecuteScalar returns null when no row matches and DBNull for a NULL Value, and both
            // yield null here. If several rows match, the first row's value is used.
            if (val != DBNull.Value)
            {
              result = (string)val;
            }
          }
          trans.Commit();
        }
      }

      return result;
    }

    /// <summary>
    /// Save the server settings as XML.
    /// </summary>
    /// <param name="xml">The server settings XML.</param>
    /// <exception cref="InvalidOperationException">The persistor has not been initialized</exception>
    public void SaveServerSettingsXml(string xml)
    {
      // Whitespace-only XML is rejected as if null. Otherwise the trimmed text is what gets
      // stored.
      if ((xml == null) || ((xml = xml.Trim()) == string.Empty))
      {
        throw new ArgumentNullException("xml");
      }

      if (string.IsNullOrEmpty(_connectionString))
      {
        throw new InvalidOperationException("The persistor has not been initialized.");
      }

      // One batch updates the existing eKontrolServerSettings row or inserts it when absent, under
      // the name LoadServerSettingsXml reads.
      const string query = "\r\nIF EXISTS(SELECT * FROM AppConfig WHERE [Name] = 'eKontrolServerSettings')\r\n  UPDATE AppConfig SET [Value] = @Value WHERE [Name] = 'eKontrolServerSettings'\r\nELSE\r\n  INSERT INTO AppConfig([Name], [Value]) VALUES('eKontrolServerSettings', @Value)\r\n";

      using (SqlConnection con = new SqlConnection(_connectionString))
      {
        con.Open();
        using (SqlTransaction trans = con.BeginTransaction())
        {
          using (SqlCommand cmd = new SqlCommand(query, con, trans))
          {
            cmd.Parameters.AddWithValue("@Value", xml);

            cmd.ExecuteNonQuery();
          }
          trans.Commit();
        }
      }
    }

    #endregion server settings

    /// <summary>
    /// Converts an object from a <see cref="IDataReader"/> to a <see cref="DateTime"/>
    /// </summary>
    /// <param name="obj">The object</param>
    /// <returns>The object as a <see cref="DateTime"/> struct</returns>
    /// <exception cref="ArgumentNullException">obj is <c>null</c> or <see cref="DBNull"/></exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "obj", Justification = "Validated by method invocation.")]
    private DateTime GetDateTime(object obj)
    {
      // A NULL DateCreated throws and aborts the load, unlike Datum, which maps to null.
      if (obj == null || obj is DBNull)
      {
        throw new ArgumentNullException("obj");
      }
      return (DateTime)obj;
    }

    /// <summary>
    /// Converts an object from a <see cref="IDataReader"/> to a Nullable&lt;DateTime&gt;
    /// </summary>
    /// <param name="obj">The object</param>
    /// <returns>The object as a Nullable&lt;DateTime&gt; struct</returns>
    private DateTime? GetNullableDateTime(object obj)
    {
      if (obj == null || obj is DBNull)
      {
        return null;
      }
      return (DateTime)obj;
    }

    /// <summary>
    /// Creates the where clause of queries from a <see cref="CacheFilter"/>
    /// </summary>
    /// <param name="filter">The filter for the query</param>
    /// <param name="cmd">The <see cref="SqlCommand"/> from which to obtain the <see cref="SqlParameterCollection"/>
    /// for the query</param>
    /// <returns>The where clause for the query</returns>
    private static string CreateWhereClause(CacheFilter filter, SqlCommand cmd)
    {
      // Returns null for no filter and an empty string for a filter with no set fields. Callers
      // treat both as no WHERE clause.
      if (filter == null)
      {
        return null;
      }

      StringBuilder sb = new StringBuilder();
      if (!string.IsNullOrEmpty(filter.UniqueID))
      {
        Guid id = Guid.Empty;
        try
        {
          id = new Guid(filter.UniqueID);
        }
        catch (FormatException)
        {
        }
        catch (OverflowException)
        {
        }
        
        // An unparseable UniqueID, or Guid.Empty, yields "1 = 2", which matches no rows. Returning
        // here drops the other conditions, which could not widen an empty result.
        if (id != Guid.Empty)
        {
          sb.Append("GUID = @GUID");
          cmd.Parameters.AddWithValue("@GUID", id);
        }
        else
        {
          return "1 = 2";
        }
      }

      if (filter.Type.HasValue)
      {
        // Conditions are AND-joined, and the separator is added only when a condition precedes it.
        if (sb.Length > 0)
        {
          sb.Append(" AND ");
        }
        sb.Append("TypPozadavku = @TypPozadavku");
        cmd.Parameters.AddWithValue("@TypPozadavku", (int)filter.Type.Value);
      }

      if (!string.IsNullOrEmpty(filter.Key))
      {
        if (sb.Length > 0)
        {
          sb.Append(" AND ");
        }
        sb.Append("Klic = @Klic");
        cmd.Parameters.AddWithValue("@Klic", filter.Key);
      }

      if (filter.ValidityDate.HasValue)
      {
        if (sb.Length > 0)
        {
          sb.Append(" AND ");
        }
        // This is exact equality, including the time of day.
        sb.Append("Datum = @Datum");
        cmd.Parameters.AddWithValue("@Datum", filter.ValidityDate.Value);
      }

      if (filter.MinCreated.HasValue)
      {
        // MinCreated is truncated before the comparison, so the inclusive bound can only move
        // earlier.
        DateTime minCreated = NormalizeDateTime(filter.MinCreated.Value);
        if (sb.Length > 0)
        {
          sb.Append(" AND ");
        }
        sb.Append("DateCreated >= @DateCreated");
        cmd.Parameters.AddWithValue("@DateCreated", minCreated);
      }

      if (!string.IsNullOrEmpty(filter.Employee))
      {
        if (sb.Length > 0)
        {
          sb.Append(" AND ");
        }
        sb.Append("Employee = @Employee");
        cmd.Parameters.AddWithValue("@Employee", filter.Employee);
      }

      if (!string.IsNullOrEmpty(filter.User))
      {
        if (sb.Length > 0)
        {
          sb.Append(" AND ");
        }
        sb.Append("[User] = @User");
        cmd.Parameters.AddWithValue("@User", filter.User);
      }

      if (!string.IsNullOrEmpty(filter.Computer))
      {
        if (sb.Length > 0)
        {
          sb.Append(" AND ");
        }
        sb.Append("Computer = @Computer");
        cmd.Parameters.AddWithValue("@Computer", filter.Computer);
      }

      return sb.ToString();
    }

    /// <summary>
    /// Normalizes a value from SqlDateTime (3.33ms precision) 
    /// to DateTime (100ns precision) by subtracting any rest of .33
    /// </summary>
    /// <param name="dt">The value</param>
    /// <returns><paramref name="dt"/> without the rest of .33</returns>
    private static DateTime NormalizeDateTime(DateTime dt)
    {
      // 1000 ticks are 0.1 ms, so 12,345,678 ticks become 12,345,000. The result has
      // DateTimeKind.Unspecified whatever the input kind.
      return new DateTime(checked(dt.Ticks / 1000L * 1000L));
    }
  }
}
