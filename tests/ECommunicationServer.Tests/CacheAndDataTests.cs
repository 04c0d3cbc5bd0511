/*
 * Checks data handling that needs no query server. Sample cache records are read through
 * ClientContext and deserialized into the web-reference response types. The participant directory
 * is looked up from an XML file under a data folder, LoginInfo.Create fills missing login fields
 * from its parameters, and an eDavky list selector makes a round trip through
 * DataContractSerializer. The assembly attribute turns off xUnit parallel runs for the whole
 * assembly, so tests that replace the static ClientContext.LocalPersistor never run while others
 * read it.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using ECommunication.eDavky;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunicationServer.Cache;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Persistence.Sample;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;
using ECommunicationServerService;
using ECommunicationServerService.service;
using valvivex.lib.service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ECommunicationServer.Tests
{
    public class CacheAndDataTests
    {
        /// <summary>
        /// Load installs a freshly initialized SamplePersistor as the static LocalPersistor before
        /// each lookup, so records saved through another persistor by an earlier test are not what
        /// is read here. It requires exactly one cache record for the type and key, and it
        /// deserializes that record's Data with the same ResponseSerializer the cache tests use to
        /// write records.
        /// </summary>
        static T Load<T>(RecordType type, string key) where T : class, new()
        {
            var persistor = new SamplePersistor();
            persistor.Initialize(null);
            ClientContext.LocalPersistor = persistor;
            // Only LoadCacheRecords is used from this context, so default
            // ClientCommunicationSettings are enough.
            var context = new ClientContext(new ClientCommunicationSettings(), null, "MUDr. Test", "tester");
            // CacheFilter matches on Type and Key. A key is whatever the record was stored under:
            // an insurance number, an ICP, or the joined registration key shown below.
            var records = context.LoadCacheRecords(new CacheFilter { Type = type, Key = key });
            return ResponseSerializer.DeserializeResponse<T>(Assert.Single(records).Data);
        }

        [Fact]
        public void SampleAnswersDeserializeIntoReferenceTypes()
        {
            var pojisteni = Load<stavPojisteniB2BOdpoved>(RecordType.stavPojisteniB2B, "5555555555");
            Assert.Equal("211", pojisteni.stavPojisteni.kodPojistovny);
            Assert.Equal("XX", pojisteni.stavPojisteni.pojisteniKod);
            Assert.Equal(Services.StavPojisteniWebReference.StavVyrizeniPozadavkuTyp.Item1, pojisteni.stavVyrizeniPozadavku);
            // The key "77%" must match exactly one sample record, whose answer has no
            // stavPojisteni and a state of Item0.
            var bezDat = Load<stavPojisteniB2BOdpoved>(RecordType.stavPojisteniB2B, "77%");
            Assert.Null(bezDat.stavPojisteni);
            Assert.Equal(Services.StavPojisteniWebReference.StavVyrizeniPozadavkuTyp.Item0, bezDat.stavVyrizeniPozadavku);

            var smlouva = Load<stavSmlouvyICPICPPB2BOdpoved>(RecordType.stavSmlouvyICPICPPB2B, "22222001");
            Assert.Equal("22222001", smlouva.stavSmlouvyPZP.ICP);
            // The far-future datumDo must come through deserialization unchanged.
            Assert.Equal(new DateTime(3000, 12, 31), smlouva.stavSmlouvyPZP.datumDo);
            Assert.Equal("Přerov", smlouva.stavSmlouvyPZP.misto);
            Assert.Null(Load<stavSmlouvyICPICPPB2BOdpoved>(RecordType.stavSmlouvyICPICPPB2B, "77777").stavSmlouvyPZP);

            var kapitace = Load<kapitacniRegistraceResponse>(RecordType.InfoRegPojKeKapitaciB2B, "6666666666");
            Assert.Equal("04120001", kapitace.kapitace.ICP);
            Assert.Equal("VZP", kapitace.kapitace.zdravotniPojistovna.zkratka);
            Assert.Equal(new DateTime(2008, 1, 11), kapitace.kapitace.datumRegistrace);

            // Registration records are keyed by the insurance number and the specialty codes
            // joined with "|". The answer lists its specialties in stored order, 603 before 001,
            // not in key order, so the indexes below follow the stored data.
            var registrace = Load<registracePojistenceResponse>(RecordType.RegistracePojistencePZSB2B, "801212854|001|603");
            Assert.Equal("801212854", registrace.cisloPojistence);
            Assert.Equal(new[] { "603", "001" }, registrace.seznamOdbornosti.Select(O => O.odbornost.kod));
            Assert.Equal("MUDR. JOHN RAMBO", registrace.seznamOdbornosti[1].nazevSZZ);
            Assert.Equal(new DateTime(3000, 1, 1), registrace.seznamOdbornosti[0].datumUkonceni);
        }

        [Fact]
        public void ParticipantDirectoryLookup()
        {
            // Each run uses a new folder named by a GUID under the temp path, so a directory file
            // left by an earlier run cannot affect the first assertion.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string file = Path.Combine(root, "data\\medical-net\\workingdata\\ParticipantDirectory.xml");
            Directory.CreateDirectory(Path.Combine(root, "data", "medical-net", "workingdata"));
            // With the folder present but the file missing, Create returns null instead of an
            // empty database, so callers must check for null.
            Assert.Null(MedicalNetParticipantDatabase.Create(root));

            // In the directory XML, each Participant has an Alias and AdditionalIdentifiers.
            // Lookup goes by the AdditionalIdentifier named cz.ICP.
            File.WriteAllText(file, "<Participants><Participant><Alias>CZ01</Alias><AdditionalIdentifiers>"
                + "<AdditionalIdentifier name=\"cz.ICP\">12345678</AdditionalIdentifier></AdditionalIdentifiers></Participant></Participants>");
            var database = MedicalNetParticipantDatabase.Create(root);

            // The lookup returns an element whose children can be indexed by name, here Alias; an
            // ICP that is not in the file gives null.
            Assert.Equal("CZ01", database.LookupMedicalNetParticipant("12345678")["Alias"].InnerText);
            Assert.Null(database.LookupMedicalNetParticipant("87654321"));
        }

        /// <summary>
        /// AisType is not part of ILoginInfo, yet LoginInfo.Create is expected to copy it, so
        /// Create reads it from the object beyond the interface members.
        /// </summary>
        class Login : ILoginInfo
        {
            public Guid AisDbId { get; set; }
            public int AisUserId { get; set; }
            public string AisAuthUserId { get; set; }
            public string ClientId { get; set; }
            public string CompName { get; set; }
            public string G2ExtendedInfo { get; set; }
            public string ClientVer { get; set; }
            public string AisType { get; set; }
        }

        [Fact]
        public void LoginInfoFillsGapsFromParameters()
        {
            var id = Guid.NewGuid();
            // The fallbacks must replace the gaps: AisUserId -1 becomes 7, the whitespace
            // AisAuthUserId becomes "auth" and the unset ClientId becomes "client". The set
            // CompName "PC1" wins over "PC2".
            var info = LoginInfo.Create(new Login { AisDbId = id, AisUserId = -1, AisAuthUserId = " ", CompName = "PC1", ClientVer = "2", AisType = "ais" }, 7, "auth", "PC2", "client");

            Assert.Equal(id, info.AisDbId);
            Assert.Equal(7, info.AisUserId);
            Assert.Equal("auth", info.AisAuthUserId);
            Assert.Equal("PC1", info.CompName);
            Assert.Equal("client", info.ClientId);
            Assert.Equal("ais", info.AisType);
            // Neither the login nor the parameters supply AisUrl, so it stays null.
            Assert.Null(info.AisUrl);
            // A stored AisUserId of 5 is kept and the fallback 7 ignored, so -1 counts as missing
            // while 5 does not.
            Assert.Equal(5, LoginInfo.Create(new Login { AisUserId = 5 }, 7, null, null, null).AisUserId);
        }

        [Fact]
        public void EBatchContractsRoundTrip()
        {
            // ReferenceItemValues mixes a string, an int and several DTO types inside an object
            // array. DataContractSerializer can write such items only when those types are known
            // to it for ListSelectorDto, and this round trip checks that they are.
            var selector = new ListSelectorDto
            {
                Direction = RecordsetDirection.Backward,
                RequestedLength = 20,
                ReferenceItemValues = new object[]
                {
                    "ref", 42, new SubmissionStateEnumDto { Value = 3 }, new SubmissionTypeEnumDto { Value = 2 },
                    new BookOfSubmissionMessagesDto { MessageInfos = new[] { new MessageInfoDto() } },
                },
            };
            var serializer = new DataContractSerializer(typeof(ListSelectorDto));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, selector);
            // The stream is rewound between writing and reading; otherwise ReadObject would start
            // at the end of the data.
            stream.Position = 0;
            var copy = (ListSelectorDto)serializer.ReadObject(stream);

            Assert.Equal(20, copy.RequestedLength);
            Assert.Equal("ref", copy.ReferenceItemValues[0]);
            Assert.Equal(42, copy.ReferenceItemValues[1]);
            Assert.Equal(3, ((SubmissionStateEnumDto)copy.ReferenceItemValues[2]).Value);
            Assert.Equal(2, ((SubmissionTypeEnumDto)copy.ReferenceItemValues[3]).Value);
            // Count reflects the single MessageInfoDto that was given, showing the message list
            // survived the round trip.
            Assert.Equal(1, ((BookOfSubmissionMessagesDto)copy.ReferenceItemValues[4]).Count);
        }
    }
}
