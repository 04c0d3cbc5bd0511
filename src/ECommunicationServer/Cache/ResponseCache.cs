/*
 * Stores and looks up serialized web service responses in a persistent cache, with one pair of
 * Find and Save methods per response type. Each pair builds the same record key from a record
 * type, a text key and the requested date stripped of its time, so a Save is found by a later Find
 * with equal arguments. Save serializes the response with ResponseSerializer and hands a
 * CacheRecord to the persistor from ServerContext. Find asks that persistor for matching records
 * created no earlier than a cutoff derived from the cache expiration settings, and deserializes
 * the newest one. Both paths throw when ServerContext.Persistor is null.
 */
using System;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;

namespace ECommunicationServer.Cache
{
	static class ResponseCache
	{
		#region stavPojisteniB2B

		/// <summary>
		/// Returns the newest cached response for this number and date that is still inside the
		/// expiration window, or null when there is none. A null settingsOverride means the
		/// server-wide settings decide the window.
		/// </summary>
		public static stavPojisteniB2BOdpoved Find_stavPojisteniB2B(string cisloPojistence, DateTime kDatu, ServerSettings settingsOverride)
		{
			if (string.IsNullOrEmpty(cisloPojistence))
				throw new ArgumentNullException("cisloPojistence");

			// Both the default value and the OLE Automation zero date count as missing. Any other
			// value is reduced to its date part below, so 10:00 and 16:00 on the same day hit the
			// same record.
			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			return ResponseCache.Find<stavPojisteniB2BOdpoved>(new CacheFilter() {
				Type = RecordType.stavPojisteniB2B,
				Key = cisloPojistence,
				ValidityDate = kDatu.Date,
			}, settingsOverride);
		}

		/// <summary>
		/// The employee, user, computer and gateway user are stored next to the data, but they are
		/// not part of the lookup key.
		/// </summary>
		public static void Save(stavPojisteniB2BOdpoved response, string cisloPojistence, DateTime kDatu,
			string employee, string user, string computerName, string gwUser)
		{
			if (response == null)
				throw new ArgumentNullException("response");

			if (string.IsNullOrEmpty(cisloPojistence))
				throw new ArgumentNullException("cisloPojistence");

			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			// The persistor is checked only after argument validation, so bad arguments are
			// reported first.
			IEKontrolPersistor persistor = ServerContext.Persistor;
			if (persistor == null)
				throw new System.InvalidOperationException("Cache cannnot work because Persistor is null");

			// Serialization happens before the record is built, so a serialization failure leaves
			// the persistor untouched.
			var cacheData = ResponseSerializer.SerializeResponse(response);
			// Created is the local time of saving, and it is what Find compares with its
			// expiration cutoff and sorts on.
			CacheRecord rec = new CacheRecord() {
				Type = RecordType.stavPojisteniB2B,
				Key = cisloPojistence,
				ValidityDate = kDatu.Date,
				Created = DateTime.Now,
				Data = cacheData,
				Employee = employee,
				User = user,
				Computer = computerName,
				GwUser = gwUser,
			};

			persistor.SaveCacheRecord(rec);
		}

		#endregion

		#region stavSmlouvyICPICPPB2B

		/// <summary>
		/// Uses the same lookup as the stavPojisteniB2B pair, keyed by icp under its own record
		/// type.
		/// </summary>
		public static stavSmlouvyICPICPPB2BOdpoved Find_stavSmlouvyICPICPPB2B(string icp, DateTime kDatu, ServerSettings settingsOverride)
		{
			if (string.IsNullOrEmpty(icp))
				throw new ArgumentNullException("icp");

			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			return ResponseCache.Find<stavSmlouvyICPICPPB2BOdpoved>(new CacheFilter() {
				Type = RecordType.stavSmlouvyICPICPPB2B,
				Key = icp,
				ValidityDate = kDatu.Date,
			}, settingsOverride);
		}

		public static void Save(stavSmlouvyICPICPPB2BOdpoved response, string icp, DateTime kDatu,
			string employee, string user, string computerName, string gwUser)
		{
			if (response == null)
				throw new ArgumentNullException("response");

			if (string.IsNullOrEmpty(icp))
				throw new ArgumentNullException("icp");

			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			IEKontrolPersistor persistor = ServerContext.Persistor;
			if (persistor == null)
				throw new System.InvalidOperationException("Cache cannnot work because Persistor is null");

			var cacheData = ResponseSerializer.SerializeResponse(response);
			CacheRecord rec = new CacheRecord() {
				Type = RecordType.stavSmlouvyICPICPPB2B,
				Key = icp,
				ValidityDate = kDatu.Date,
				Created = DateTime.Now,
				Data = cacheData,
				Employee = employee,
				User = user,
				Computer = computerName,
				GwUser = gwUser,
			};

			persistor.SaveCacheRecord(rec);
		}

		#endregion

		#region InfoRegPojKeKapitaciB2B

		/// <summary>
		/// Records are stored under their own record type, so an equal number and date here never
		/// collide with stavPojisteniB2B records.
		/// </summary>
		public static kapitacniRegistraceResponse Find_InfoRegPojKeKapitaciB2B(string cisloPojistence, DateTime kDatu, ServerSettings settingsOverride)
		{
			if (string.IsNullOrEmpty(cisloPojistence))
				throw new ArgumentNullException("cisloPojistence");

			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			return ResponseCache.Find<kapitacniRegistraceResponse>(new CacheFilter() {
				Type = RecordType.InfoRegPojKeKapitaciB2B,
				Key = cisloPojistence,
				ValidityDate = kDatu.Date,
			}, settingsOverride);
		}

		public static void Save(kapitacniRegistraceResponse response, string cisloPojistence, DateTime kDatu,
			string employee, string user, string computerName, string gwUser)
		{
			if (response == null)
				throw new ArgumentNullException("response");

			if (string.IsNullOrEmpty(cisloPojistence))
				throw new ArgumentNullException("cisloPojistence");

			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			IEKontrolPersistor persistor = ServerContext.Persistor;
			if (persistor == null)
				throw new System.InvalidOperationException("Cache cannnot work because Persistor is null");

			var cacheData = ResponseSerializer.SerializeResponse(response);
			CacheRecord rec = new CacheRecord() {
				Type = RecordType.InfoRegPojKeKapitaciB2B,
				Key = cisloPojistence,
				ValidityDate = kDatu.Date,
				Created = DateTime.Now,
				Data = cacheData,
				Employee = employee,
				User = user,
				Computer = computerName,
				GwUser = gwUser,
			};

			persistor.SaveCacheRecord(rec);
		}

		#endregion

		#region RegistracePojistencePZSB2B

		/// <summary>
		/// Unlike the other lookups, the key also encodes the odbornosti list, so the same number
		/// with different codes is cached separately.
		/// </summary>
		public static registracePojistenceResponse Find_RegistracePojistencePZSB2B(string cisloPojistence, registracePojistenceTypKodOdbornosti[] odbornosti, DateTime kDatu, ServerSettings settingsOverride)
		{
			if (string.IsNullOrEmpty(cisloPojistence))
				throw new ArgumentNullException("cisloPojistence");

			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			return ResponseCache.Find<registracePojistenceResponse>(new CacheFilter() {
				Type = RecordType.RegistracePojistencePZSB2B,
				Key = CreateRegistracePojistencePZSB2BKey(cisloPojistence, odbornosti),
				ValidityDate = kDatu.Date,
			}, settingsOverride);
		}

		/// <summary>
		/// Builds the composite key: the number, then each code's XML name, sorted ordinally and
		/// each preceded by a bar. For example, number 123 with codes whose XML names are B and A
		/// gives 123|A|B, the same as for the order A, B. A null or empty array gives just 123.
		/// Duplicate codes are kept, so A, A gives 123|A|A.
		/// </summary>
		private static string CreateRegistracePojistencePZSB2BKey(string cisloPojistence, registracePojistenceTypKodOdbornosti[] odbornosti)
		{
			string key = cisloPojistence;
			if (odbornosti != null && odbornosti.Length > 0)
			{
				var odbornostiStrings = Array.ConvertAll(odbornosti, OD => ToString(OD));
				// Sorting makes the key independent of the order in which the caller passed the
				// codes.
				Array.Sort(odbornostiStrings, StringComparer.Ordinal);
				foreach (string odStr in odbornostiStrings)
					key += "|" + odStr;
			}

			return key;
		}

		/// <summary>
		/// Uses the XmlEnum name when the enum member carries one, so the key holds the value as
		/// XML serialization writes it. Otherwise it falls back to the enum member name.
		/// </summary>
		private static string ToString(registracePojistenceTypKodOdbornosti odbornost)
		{
			string name = odbornost.ToString();
			// GetMember yields nothing for a name that is not a single declared member, which
			// leaves mi null and the plain name as the result.
			var mi = System.Linq.Enumerable.FirstOrDefault(typeof(registracePojistenceTypKodOdbornosti).GetMember(name));
			if (mi != null)
			{
				var xmlEnum = System.Linq.Enumerable.FirstOrDefault(
					System.Linq.Enumerable.OfType<System.Xml.Serialization.XmlEnumAttribute>(
						mi.GetCustomAttributes(false)));
				if (xmlEnum != null)
					return xmlEnum.Name;
			}

			return name;
		}

		/// <summary>
		/// Must be given the same odbornosti as the later Find, in any order, or the keys will
		/// differ.
		/// </summary>
		public static void Save(registracePojistenceResponse response, string cisloPojistence, registracePojistenceTypKodOdbornosti[] odbornosti, DateTime kDatu,
			string employee, string user, string computerName, string gwUser)
		{
			if (response == null)
				throw new ArgumentNullException("response");

			if (string.IsNullOrEmpty(cisloPojistence))
				throw new ArgumentNullException("cisloPojistence");

			if (kDatu == default(DateTime) || kDatu == DateTime.FromOADate(0))
				throw new ArgumentNullException("kDatu");

			IEKontrolPersistor persistor = ServerContext.Persistor;
			if (persistor == null)
				throw new System.InvalidOperationException("Cache cannnot work because Persistor is null");

			var cacheData = ResponseSerializer.SerializeResponse(response);
			CacheRecord rec = new CacheRecord() {
				Type = RecordType.RegistracePojistencePZSB2B,
				Key = CreateRegistracePojistencePZSB2BKey(cisloPojistence, odbornosti),
				ValidityDate = kDatu.Date,
				Created = DateTime.Now,
				Data = cacheData,
				Employee = employee,
				User = user,
				Computer = computerName,
				GwUser = gwUser,
			};

			persistor.SaveCacheRecord(rec);
		}

		#endregion

		#region Generic Find, timeUnits

		/// <summary>
		/// Sets filter.MinCreated from the expiration settings, loads the matching records and
		/// deserializes only the newest. Returns null when nothing matches. The caller's filter
		/// object is modified in place.
		/// </summary>
		private static RESP Find<RESP>(CacheFilter filter, ServerSettings settingsOverride)
			where RESP : class, new()
		{
			if (filter == null)
				throw new ArgumentNullException("filter");

			ServerSettings settings = settingsOverride ?? ServerContext.ServerSettings;
			IEKontrolPersistor persistor = ServerContext.Persistor;
			if (persistor == null)
				throw new System.InvalidOperationException("Cache cannnot work because Persistor is null");

			RESP returnedResponse = null;

			// Nacist response pouze ze zaznamu, ktery nebyl vydan pred setting.CacheExpiration jednotek dle settings.CacheExpirationUnits
			filter.MinCreated = GetMinCreated(settings.CacheExpiration, settings.CacheExpirationUnits);
			CacheRecord[] recs = persistor.LoadCacheRecords(filter);
			if (recs.Length > 0)
			{
				// Orders by Created descending, so recs[0] is the most recently saved record when
				// several exist for the same key and date.
				if (recs.Length > 1) Array.Sort(recs, (x, y) => y.Created.CompareTo(x.Created));
				returnedResponse = ResponseSerializer.DeserializeResponse<RESP>(recs[0].Data);

			}

			return returnedResponse;
		}

		/// <summary>
		/// Vraci nejstarsi datum a cas pro cache expiraci. Zaznamy nejsou starsi nez tato hodnota, jsou licene.
		/// </summary>
		/// <returns>Vraci datum a cas 'zalozeny'.</returns>
		private static DateTime GetMinCreated(int cacheExpiration, TimeUnits timeUnits)
		{
			// - Rok se pocita na 1.1.(YYYY-CacheExpiration+1)
			// - Den se pocita od pulnoci, ktera byla pred (CacheExpiration-1) dny
			// - odectene Hodiny/Minuty se pocitaji klouzave (od aktualniho casu smerem zpet)

			DateTime now = DateTime.Now;
			// Examples with cacheExpiration 2: Hours at 14:30 gives 12:30 the same day,
			// CalendaryDays gives midnight at the start of yesterday, and CalendaryYears in year Y
			// gives 1 January of Y-1. With 1, CalendaryDays gives today's midnight and
			// CalendaryYears gives 1 January of the current year.
			switch (timeUnits)
			{
				case TimeUnits.Hours:
					return now.AddHours(0 - cacheExpiration);
				case TimeUnits.Minutes:
					return now.AddMinutes(0 - cacheExpiration);
				case TimeUnits.CalendaryDays:
					return now.Date.AddDays(1 - cacheExpiration);
				case TimeUnits.CalendaryYears:
					return new DateTime(now.Year - cacheExpiration + 1, 1, 1);

				// Any unit not handled above makes the lookup throw instead of running without an
				// expiration cutoff.
				default:
					throw new System.ComponentModel.InvalidEnumArgumentException(
						string.Format("Invalid or not implemented value '{0}' of CacheExpirationTimeUnits",
						timeUnits));
			}
		}

		#endregion

	}
}
