/*
 * Metadata of one cache entry: its type, lookup key, creation time and the identities that created
 * it.
 */
using System;

// ReSharper disable once CheckNamespace
namespace ECommunicationServer.Persistence
{
	public interface ICacheInfoRecord
	{
		string UniqueID { get; set; } // CHAR (40)
		RecordType Type { get; set; }
		string Key { get; set; }
		/// <summary>
		/// Nullable; null means the entry has no validity date.
		/// </summary>
		DateTime? ValidityDate { get; set; } // DATETIM
		DateTime Created { get; set; } // DATETIM
		string Employee { get; set; }
		string User { get; set; }
		string Computer { get; set; }
		string GwUser { get; set; }
		string Tag { get; set; }
	}
}
