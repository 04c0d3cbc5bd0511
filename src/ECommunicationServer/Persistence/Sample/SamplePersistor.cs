/*
 * Implements the cache persistor interface entirely in memory. Initialize loads eleven hard-coded
 * CacheRecords whose Data holds UTF-8 XML payloads, and later saves add to or replace entries in
 * that same list. LoadCacheRecords and LoadCacheInfoRecords both walk the list and keep the
 * records accepted by RecordMeetsFilter. The first returns the stored objects themselves, and the
 * second builds a CacheInfoRecord from each. Server settings are kept as a single XML string in a
 * field, so every stored value lasts only as long as the instance.
 */
using System;
using System.Data;
using System.Text;

namespace ECommunicationServer.Persistence.Sample
{
	public class SamplePersistor : IEKontrolPersistor
    {
        #region Private objects
        /// <summary>
        /// Null until SaveServerSettingsXml is first called; LoadServerSettingsXml returns whatever
        /// string was last saved, unchanged.
        /// </summary>
        private string _serverSettingsXml;
        #endregion

        #region Lifetime events
        /// <summary>
        /// The connection string is not used. Records are appended to whatever _records already
        /// holds. Each Data assignment below indexes the list from zero, so indices 0 to 10 refer
        /// to these records only when the list starts empty, as it does on a first call.
        /// </summary>
        public void Initialize(string connectionString)
        {
            // Records 0, 1 and 2 share the stavPojisteniB2B type and differ in Key, Created and
            // payload. UniqueID comes from a new Guid in N format, so it changes on every run and
            // cannot be known to callers in advance.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            stavPojisteniB2B,
                                 Key = "5555555555",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // Data is set after construction by list index. The bytes are the UTF-8 encoding of
            // the XML text, so each non-ASCII letter in it takes two bytes.
            _records[0].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<stavPojisteniB2BOdpoved xmlns=\"http://xmlns.gemsystem.cz/stavPojisteniB2B\">\r\n  <stavPojisteni>\r\n    <stav>1</stav>\r\n    <kodPojistovny>211</kodPojistovny>\r\n    <nazevPojistovny>Zdravotní pojišťovna Ministerstva vnitra ČR</nazevPojistovny>\r\n    <pojisteniKod>XX</pojisteniKod>\r\n  </stavPojisteni>\r\n  <stavVyrizeniPozadavku>1</stavVyrizeniPozadavku>\r\n</stavPojisteniB2BOdpoved>");

            // Record 1 is created one day before Initialize runs, unlike record 0, and records 4
            // and 7 have the same offset. So a MinCreated one hour before Initialize excludes
            // exactly records 1, 4 and 7.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            stavPojisteniB2B,
                                 Key = "666666666",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now.AddDays(-1),
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // Same element layout as record 0's payload, with different values inside
            // stavPojisteni.
            _records[1].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<stavPojisteniB2BOdpoved xmlns=\"http://xmlns.gemsystem.cz/stavPojisteniB2B\">\r\n  <stavPojisteni>\r\n    <stav>1</stav>\r\n    <kodPojistovny>207</kodPojistovny>\r\n    <nazevPojistovny>Vojenská zdravotní pojišťovna</nazevPojistovny>\r\n    <pojisteniKod>XX</pojisteniKod>\r\n  </stavPojisteni>\r\n  <stavVyrizeniPozadavku>1</stavVyrizeniPozadavku>\r\n</stavPojisteniB2BOdpoved>");

            // The percent sign in this key is stored literally. RecordMeetsFilter compares keys
            // whole, so a filter Key of 77% matches exactly this record and a Key of 77 matches
            // none.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            stavPojisteniB2B,
                                 Key = "77%",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // This payload sets stavVyrizeniPozadavku to 0 and has no stavPojisteni element,
            // unlike records 0 and 1, which set it to 1 and include one.
            _records[2].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<stavPojisteniB2BOdpoved xmlns=\"http://xmlns.gemsystem.cz/stavPojisteniB2B\">\r\n  <stavVyrizeniPozadavku>0</stavVyrizeniPozadavku>\r\n</stavPojisteniB2BOdpoved>");

            // Records 3, 4 and 5 use the stavSmlouvyICPICPPB2B type; record 3's key equals the ICP
            // value inside its payload.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            stavSmlouvyICPICPPB2B,
                                 Key = "22222001",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // The root declares the same namespace both as default and under the ns1 prefix, and
            // the children use the prefix, so a reader that matches by namespace and local name
            // sees both forms alike.
            _records[3].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<stavSmlouvyICPICPPB2BOdpoved xmlns:ns1=\"http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B\" xmlns=\"http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B\">\r\n  <ns1:stavSmlouvyPZP>\r\n    <ns1:ICP>22222001</ns1:ICP>\r\n    <ns1:odbornost>001</ns1:odbornost>\r\n    <ns1:datumOd>2000-01-01</ns1:datumOd>\r\n    <ns1:datumDo>3000-12-31</ns1:datumDo>\r\n    <ns1:nazevZZ>MUDr. Adam Testovací,praktický lékař</ns1:nazevZZ>\r\n    <ns1:nazevP>MUDr. Adam Testovací,praktický lékař</ns1:nazevP>\r\n    <ns1:ulice>Vzorová 1</ns1:ulice>\r\n    <ns1:misto>Přerov</ns1:misto>\r\n    <ns1:psc>75002</ns1:psc>\r\n    <ns1:prijmeniJmeno>Testovací Adam</ns1:prijmeniJmeno>\r\n  </ns1:stavSmlouvyPZP>\r\n  <ns1:stavVyrizeniPozadavku>1</ns1:stavVyrizeniPozadavku>\r\n</stavSmlouvyICPICPPB2BOdpoved>");

            // A key starting with a minus sign, stored as text like every other key; record 4 is
            // also one of the three records created a day earlier.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            stavSmlouvyICPICPPB2B,
                                 Key = "-66",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now.AddDays(-1),
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // Same status-only form as record 2's payload, but using the ns1 prefix like record 3.
            _records[4].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<stavSmlouvyICPICPPB2BOdpoved xmlns:ns1=\"http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B\" xmlns=\"http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B\">\r\n  <ns1:stavVyrizeniPozadavku>0</ns1:stavVyrizeniPozadavku>\r\n</stavSmlouvyICPICPPB2BOdpoved>");

            // Record 5 carries the same status-only payload as record 4, so the two differ only in
            // Key, Created and UniqueID.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            stavSmlouvyICPICPPB2B,
                                 Key = "77777",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            _records[5].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<stavSmlouvyICPICPPB2BOdpoved xmlns:ns1=\"http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B\" xmlns=\"http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B\">\r\n  <ns1:stavVyrizeniPozadavku>0</ns1:stavVyrizeniPozadavku>\r\n</stavSmlouvyICPICPPB2BOdpoved>");

            // Records 6, 7 and 8 use the InfoRegPojKeKapitaciB2B type. Record 6 repeats record 0's
            // key, so a filter on that Key alone returns records 0 and 6, and adding a Type
            // narrows it to one.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            InfoRegPojKeKapitaciB2B,
                                 Key = "5555555555",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // The payload nests code and name pairs inside a kapitace element, whose
            // cisloPojistence equals the record's key.
            _records[6].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<infoRegPojKeKapitaciB2BOdpoved xmlns:tns=\"http://xmlns.gemsystem.cz/InfoRegPojKeKapitaciB2B\" xmlns=\"http://xmlns.gemsystem.cz/InfoRegPojKeKapitaciB2B\">\r\n  <tns:kapitace>\r\n    <tns:cisloPojistence>5555555555</tns:cisloPojistence>\r\n    <tns:ICZ>22222000</tns:ICZ>\r\n    <tns:ICP>22222001</tns:ICP>\r\n    <tns:nazevSZZ>MuDr. Ondřej Ukázkový</tns:nazevSZZ>\r\n    <tns:zdravotniPojistovna>\r\n      <tns:kod>211</tns:kod>\r\n      <tns:zkratka>ZPMV ČR</tns:zkratka>\r\n    </tns:zdravotniPojistovna>\r\n    <tns:odbornost>\r\n      <tns:kod>001</tns:kod>\r\n      <tns:nazev>praktický lékař pro dospělé</tns:nazev>\r\n    </tns:odbornost>\r\n    <tns:uzemniPracoviste>\r\n      <tns:kod>9100</tns:kod>\r\n      <tns:nazev>ÚP Ostrava</tns:nazev>\r\n    </tns:uzemniPracoviste>\r\n    <tns:datumRegistrace>2006-05-13</tns:datumRegistrace>\r\n  </tns:kapitace>\r\n  <tns:stavVyrizeniPozadavku>1</tns:stavVyrizeniPozadavku>\r\n</infoRegPojKeKapitaciB2BOdpoved>");

            // Record 7 is created a day earlier, like records 1 and 4.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            InfoRegPojKeKapitaciB2B,
                                 Key = "6666666666",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now.AddDays(-1),
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // Same structure as record 6's payload with other values; cisloPojistence again equals
            // the record's key.
            _records[7].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<infoRegPojKeKapitaciB2BOdpoved xmlns:tns=\"http://xmlns.gemsystem.cz/InfoRegPojKeKapitaciB2B\" xmlns=\"http://xmlns.gemsystem.cz/InfoRegPojKeKapitaciB2B\">\r\n  <tns:kapitace>\r\n    <tns:cisloPojistence>6666666666</tns:cisloPojistence>\r\n    <tns:ICZ>04120000</tns:ICZ>\r\n    <tns:ICP>04120001</tns:ICP>\r\n    <tns:nazevSZZ>MUDr. Pavel Příkladný</tns:nazevSZZ>\r\n    <tns:zdravotniPojistovna>\r\n      <tns:kod>111</tns:kod>\r\n      <tns:zkratka>VZP</tns:zkratka>\r\n    </tns:zdravotniPojistovna>\r\n    <tns:odbornost>\r\n      <tns:kod>001</tns:kod>\r\n      <tns:nazev>praktický lékař pro dospělé</tns:nazev>\r\n    </tns:odbornost>\r\n    <tns:uzemniPracoviste>\r\n      <tns:kod>1900</tns:kod>\r\n      <tns:nazev>KP pro Prahu</tns:nazev>\r\n    </tns:uzemniPracoviste>\r\n    <tns:datumRegistrace>2008-01-11</tns:datumRegistrace>\r\n  </tns:kapitace>\r\n  <tns:stavVyrizeniPozadavku>1</tns:stavVyrizeniPozadavku>\r\n</infoRegPojKeKapitaciB2BOdpoved>");

            // Record 8 is the one record of this type whose payload has no kapitace element.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            InfoRegPojKeKapitaciB2B,
                                 Key = "7777777777",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC01",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // Unlike records 6 and 7, this root declares only the default namespace, with no tns
            // prefix.
            _records[8].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<infoRegPojKeKapitaciB2BOdpoved xmlns=\"http://xmlns.gemsystem.cz/InfoRegPojKeKapitaciB2B\">\r\n  <stavVyrizeniPozadavku>0</stavVyrizeniPozadavku>\r\n</infoRegPojKeKapitaciB2BOdpoved>");

            // Records 9 and 10 use RegistracePojistencePZSB2B with keys made of parts joined by a
            // pipe; record 9's key has three parts. Record 9 also has a ValidityDate unlike every
            // other record. Together with record 10, it has a Computer value different from
            // records 0 to 8, so a Computer filter separates the two groups.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            RegistracePojistencePZSB2B,
                                 Key = "801212854|001|603",
                                 ValidityDate =
                                        new DateTime(2021,
                                                     5,
                                                     1),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC02",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // The seznamOdbornosti list here holds two odbornost entries, each with its own nested
            // odbornost code element.
            _records[9].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<registracePojistencePZSB2BOdpoved xmlns=\"http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1\">\r\n  <cisloPojistence>801212854</cisloPojistence>\r\n  <seznamOdbornosti>\r\n    <odbornost>\r\n      <ICZ>84751000</ICZ>\r\n      <ICP>84751000</ICP>\r\n      <nazevICP>GYNEKOLOGIE</nazevICP>\r\n      <nazevSZZ>MUDR. WALKER TEXAS RANGER</nazevSZZ>\r\n      <zdravotniPojistovna>\r\n        <kod>111</kod>\r\n        <zkratka>VZP</zkratka>\r\n      </zdravotniPojistovna>\r\n      <odbornost>\r\n        <kod>603</kod>\r\n        <nazev>Gynekologie</nazev>\r\n      </odbornost>\r\n      <datumRegistrace>2010-07-01</datumRegistrace>\r\n      <datumZahajeni>2010-07-01</datumZahajeni>\r\n      <datumUkonceni>3000-01-01</datumUkonceni>\r\n    </odbornost>\r\n    <odbornost>\r\n      <ICZ>83651000</ICZ>\r\n      <ICP>83651000</ICP>\r\n      <nazevICP>PRAKTIK</nazevICP>\r\n      <nazevSZZ>MUDR. JOHN RAMBO</nazevSZZ>\r\n      <zdravotniPojistovna>\r\n        <kod>111</kod>\r\n        <zkratka>VZP</zkratka>\r\n      </zdravotniPojistovna>\r\n      <odbornost>\r\n        <kod>001</kod>\r\n        <nazev>PL</nazev>\r\n      </odbornost>\r\n      <datumRegistrace>2010-07-01</datumRegistrace>\r\n      <datumZahajeni>2010-07-01</datumZahajeni>\r\n      <datumUkonceni>3000-01-01</datumUkonceni>\r\n    </odbornost>\r\n  </seznamOdbornosti>\r\n  <stavVyrizeniPozadavku>1</stavVyrizeniPozadavku>\r\n</registracePojistencePZSB2BOdpoved>");

            // Record 10's key begins with record 0's key; since keys are compared whole, a filter
            // on record 0's key does not return this record.
            _records.Add(new CacheRecord()
                             {
                                 UniqueID = Guid.NewGuid().ToString("N"),
                                 Type =
                                        RecordType.
                                            RegistracePojistencePZSB2B,
                                 Key = "5555555555|001",
                                 ValidityDate =
                                        new DateTime(2007,
                                                     5,
                                                     5),
                                 Created = DateTime.Now,
                                 Employee =
                                        "MUDr. Petr Vzorový",
                                 User = "Tester",
                                 Computer = "PC02",
                                 GwUser = @"EXAMPLE\user"
                             }
                );
            // A one-entry seznamOdbornosti list in the same layout as record 9's payload;
            // cisloPojistence equals the first part of the key.
            _records[10].
                Data =
                Encoding.
                    UTF8.
                    GetBytes
                    ("<registracePojistencePZSB2BOdpoved xmlns=\"http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1\">\r\n  <cisloPojistence>5555555555</cisloPojistence>\r\n  <seznamOdbornosti>\r\n    <odbornost>\r\n      <ICZ>83651000</ICZ>\r\n      <ICP>83651000</ICP>\r\n      <nazevICP>PRAKTIK</nazevICP>\r\n      <nazevSZZ>MUDR. JOHN RAMBO</nazevSZZ>\r\n      <zdravotniPojistovna>\r\n        <kod>111</kod>\r\n        <zkratka>VZP</zkratka>\r\n      </zdravotniPojistovna>\r\n      <odbornost>\r\n        <kod>001</kod>\r\n        <nazev>PL</nazev>\r\n      </odbornost>\r\n      <datumRegistrace>2006-07-01</datumRegistrace>\r\n      <datumZahajeni>2006-07-01</datumZahajeni>\r\n      <datumUkonceni>3000-01-01</datumUkonceni>\r\n    </odbornost>\r\n  </seznamOdbornosti>\r\n  <stavVyrizeniPozadavku>1</stavVyrizeniPozadavku>\r\n</registracePojistencePZSB2BOdpoved>");
        }
        #endregion

        #region Core
        /// <summary>
        /// Stored to satisfy the interface; nothing in this class reads it.
        /// </summary>
        object IEKontrolPersistor.DatabaseConnectionObject { get; set; }
        #endregion

        #region Cache implementation
        /// <summary>
        /// Created with the instance, before Initialize runs, so the load methods return empty
        /// arrays when Initialize is never called.
        /// </summary>
        private System.Collections.Generic.List<CacheRecord> _records = new System.Collections.Generic.List<CacheRecord>();

        /// <summary>
        /// Returns the stored instances, not copies, so a caller that changes a returned record
        /// changes the cached one too; only the array is new on each call. A null filter throws
        /// NullReferenceException inside RecordMeetsFilter, but only when the list is not empty.
        /// </summary>
        public CacheRecord[] LoadCacheRecords(CacheFilter filter)
        {
            System.Collections.Generic.List<CacheRecord> result = new System.Collections.Generic.List<CacheRecord>();
            foreach (CacheRecord rec in _records)
            {
                if (RecordMeetsFilter(rec, filter))
                {
                    result.Add(rec);
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Same selection as LoadCacheRecords, but each match is passed to CacheInfoRecord.Fill to
        /// build a separate object.
        /// </summary>
        public CacheInfoRecord[] LoadCacheInfoRecords(CacheFilter filter)
        {
            System.Collections.Generic.List<CacheInfoRecord> result = new System.Collections.Generic.List<CacheInfoRecord>();
            foreach (CacheRecord rec in _records)
            {
                if (RecordMeetsFilter(rec, filter))
                {
                    CacheInfoRecord res = new CacheInfoRecord();
                    res.Fill(rec);
                    result.Add(res);
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// A null record throws NullReferenceException here. A record without UniqueID gets a new
        /// one written into the caller's object. It is then appended, or put in place of a stored
        /// record with the same UniqueID. That match uses case-sensitive ordinal equality, while
        /// filters compare UniqueID ignoring case. The reference itself is stored, so later changes
        /// the caller makes show up in loads.
        /// </summary>
        public void SaveCacheRecord(CacheRecord record)
        {
            if (string.IsNullOrEmpty(record.UniqueID))
            {
                record.UniqueID = Guid.NewGuid().ToString("N");
            }
            int index = _records.FindIndex(R => (R.UniqueID == record.UniqueID));
            if (index < 0)
            {
                _records.Add(record);
            }
            else
            {
                _records[index] = record;
            }
        }
        #endregion

        #region Cache settings
        /// <summary>
        /// Returns null until a save has happened.
        /// </summary>
        public string LoadServerSettingsXml()
        {
            return _serverSettingsXml;
        }
        public void SaveServerSettingsXml(string xml)
        {
            _serverSettingsXml = xml;
        }
        #endregion

        #region Internal heplers
        /// <summary>
        /// Applies each filter criterion that is set and rejects the record on the first mismatch.
        /// Null or empty criteria are ignored, so an empty filter accepts every record; GwUser and
        /// Tag are never tested.
        /// </summary>
        static bool RecordMeetsFilter(CacheRecord rec, CacheFilter filter)
        {
            if (!string.IsNullOrEmpty(filter.UniqueID))
            {
                // The helper returns null when either side is null, and != true turns that null
                // into a mismatch; for example, a record whose Employee is null never passes an
                // Employee filter.
                if (StringsAreEqual(rec.UniqueID, filter.UniqueID) != true) return false;
            }

            if (filter.Type != null)
            {
                // Type has no null case: a set filter type must equal the record's type exactly.
                if (rec.Type != filter.Type.Value) return false;
            }

            if (!string.IsNullOrEmpty(filter.Key))
            {
                if (StringsAreEqual(rec.Key, filter.Key) != true) return false;
            }

            if (filter.ValidityDate != null)
            {
                // Only the date parts are compared, so a ValidityDate at 10:30 on some day matches
                // a filter of midnight on that same day.
                if (DatesAreEqual(rec.ValidityDate, filter.ValidityDate) != true) return false;
            }

            if (filter.MinCreated != null)
            {
                // Inclusive bound: a record created exactly at MinCreated passes.
                if (rec.Created < filter.MinCreated.Value) return false;
            }

            if (!string.IsNullOrEmpty(filter.Employee))
            {
                if (StringsAreEqual(rec.Employee, filter.Employee) != true) return false;
            }

            if (!string.IsNullOrEmpty(filter.User))
            {
                if (StringsAreEqual(rec.User, filter.User) != true) return false;
            }

            if (!string.IsNullOrEmpty(filter.Computer))
            {
                if (StringsAreEqual(rec.Computer, filter.Computer) != true) return false;
            }

            return true;
        }
        /// <summary>
        /// Returns null rather than false when a side is missing; RecordMeetsFilter treats null and
        /// false alike as failure.
        /// </summary>
        static bool? DatesAreEqual(System.DateTime? a, System.DateTime? b)
        {
            if ((a == null) || (b == null)) return null;

            return a.Value.Date == b.Value.Date;
        }
        static bool? StringsAreEqual(string a, string b)
        {
            if ((a == null) || (b == null)) return null;

            // Uses the thread's current culture, so case-insensitive matching of some letters can
            // depend on the culture the server runs under.
            return a.Equals(b, StringComparison.CurrentCultureIgnoreCase);
        }
        #endregion
    }
}
