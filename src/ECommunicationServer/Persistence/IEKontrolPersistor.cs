/*
 * Persistence contract. It is set up through Initialize with a connection string or through a
 * connection object. It loads full cache records or info records with the same CacheFilter, saves
 * cache records, and reads or writes server settings as XML text.
 */
namespace ECommunicationServer.Persistence
{
	public interface IEKontrolPersistor
	{
		#region .: General Control :.
		void Initialize(string connectionString);
		object DatabaseConnectionObject { get; set; }
		#endregion

		#region .: Cache :.

		CacheRecord[] LoadCacheRecords(CacheFilter filter);
    CacheInfoRecord[] LoadCacheInfoRecords(CacheFilter filter);
		void SaveCacheRecord(CacheRecord record);
		#endregion

		string LoadServerSettingsXml();
		void SaveServerSettingsXml(string xml);
	}
}
