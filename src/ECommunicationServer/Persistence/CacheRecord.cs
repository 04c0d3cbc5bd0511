/*
 * Carries one cache entry: its type, key, validity date, creation time, raw data bytes, and who
 * created it and where. It can be filled either from a database row or from another CacheRecord.
 * The static conversion helpers turn provider values into the property types. They accept a Guid
 * for text, an int for the record type and an OLE Automation double for dates. Clone copies
 * property by property through Fill.
 */
using System;
using System.Data;
using System.Diagnostics;

namespace ECommunicationServer.Persistence
{
	[Serializable()]
    [DebuggerDisplay("{Type} - {Key} - {ValidityDate}")]
    public sealed class CacheRecord : ICacheInfoRecord
	{
        #region Object Overides
        public override string ToString()
        {
            // Lists the eleven properties after a CacheRecord prefix, separated by ^, in
            // alphabetical order of property name rather than declaration order. Null values print
            // as empty text, and Data prints as its array type name, not its bytes.
            return string.Format("CacheRecord^{0}^{1}^{2}^{3}^{4}^{5}^{6}^{7}^{8}^{9}^{10}", Computer, Created, Data, Employee, GwUser, Key, Tag, Type, UniqueID, User, ValidityDate);
        }
        #endregion

        #region Properties
        public string UniqueID			{ get; set; }
        public RecordType Type			{ get; set; }
        public string Key				{ get; set; }
        public DateTime? ValidityDate	{ get; set; }
        public DateTime Created			{ get; set; }
        public byte[] Data				{ get; set; }
        public string Employee			{ get; set; }
        public string User				{ get; set; }
        public string Computer			{ get; set; }
        public string GwUser            { get; set; }
        public string Tag               { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Reads each column by name. ValidityDate and Data accept DBNull and become null, whereas
        /// Created goes through ToDateTime and so needs a real date or a double.
        /// </summary>
        public void Fill(IDataRecord record)
        {
            if (record == null) throw new ArgumentNullException("record");

            UniqueID = ToString(record["UniqueID"]);
            Type = ToRecordType(record["Type"]);
            Key = ToString(record["Key"]);
            ValidityDate = ToNullableDateTime(record["ValidityDate"]);
            Created = ToDateTime(record["Created"]);
            Data = ToBytes(record["Data"]);
            Employee = ToString(record["Employee"]);
            User = ToString(record["User"]);
            Computer = ToString(record["Computer"]);
            GwUser = ToString(record["GwUser"]);
            Tag = ToString(record["Tag"]);
        }
        /// <summary>
        /// Copies every property; Data is an array, so both records share one byte array
        /// afterwards.
        /// </summary>
        public void Fill(CacheRecord record)
        {
            if (record == null) throw new ArgumentNullException("record");

            UniqueID = record.UniqueID;
            Type = record.Type;
            Key = record.Key;
            ValidityDate = record.ValidityDate;
            Created = record.Created;
            Data = record.Data;
            Employee = record.Employee;
            User = record.User;
            Computer = record.Computer;
            GwUser = record.GwUser;
            Tag = record.Tag;
        }
        /// <summary>
        /// Shallow: the clone's Data is the same array, so writing into its bytes changes the
        /// original too.
        /// </summary>
        internal CacheRecord Clone()
        {
            CacheRecord result = new CacheRecord();
            result.Fill(this);

            return result;
        }
        #endregion

        #region Conversion
        internal static string ToString(object value)
        {
            // Null stays null, but DBNull is not a string and falls through to value.ToString().
            if ((value == null) || (value is string))
            {
                return (string)value;
            }

            if (value is Guid)
            {
                // The N format gives 32 hex digits without hyphens, the same form SamplePersistor
                // uses when it generates UniqueID values.
                return ((Guid)value).ToString("N");
            }

            return value.ToString();
        }

        internal static RecordType ToRecordType(object value)
        {
            if (value is int)
            {
                // An int from the database is cast to the enum; any other value must already unbox
                // as RecordType or the cast throws InvalidCastException.
                return (RecordType)(int)value;
            }
            else
            {
                return (RecordType)value;
            }
        }

        internal static DateTime ToDateTime(object value)
        {
            if (value is double)
            {
                // Doubles are read as OLE Automation dates: the whole part counts days from the
                // base date and the fraction is the time of day, so a fraction of 0.5 means noon.
                return DateTime.FromOADate((double)value);
            }
            else
            {
                return (DateTime)value;
            }
        }

        internal static DateTime? ToNullableDateTime(object value)
        {
            if ((value == null) || (value is DBNull))
            {
                return null;
            }

            if (value is DateTime?)
            {
                return (DateTime?)value;
            }

            if (value is DateTime)
            {
                return new DateTime?((DateTime)value);
            }

            // Any remaining type goes through ToDateTime, so a double is converted and anything
            // else throws InvalidCastException.
            return new DateTime?(ToDateTime(value));
        }

        internal byte[] ToBytes(object value)
        {
            if ((value == null) || (value is DBNull))
            {
                return null;
            }
            else
            {
                // Anything other than null, DBNull or a byte array throws InvalidCastException
                // here.
                return (byte[])value;
            }
        }
        #endregion
    }
}
