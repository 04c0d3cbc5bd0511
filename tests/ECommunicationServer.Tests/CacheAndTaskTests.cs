/*
 * Tests ClientContext's query cache and its B2B task runner. Requests reads a request counter kept
 * by TestEnvironment. Most tests note it before a call and compare it afterwards, so a count that
 * does not move means the answer came from the cache. The task tests check that ExecuteTasks fills
 * each task's Response or Error on its own. They also call private B2BTask methods by reflection
 * to see which OperationContext a running task observes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Web.Services.Protocols;
using ECommunicationServer.Cache;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Portal;
using ECommunicationServer.Portal.Hosts;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;
using ECommunicationServer.Tasks;
using Xunit;
using RegistraceRef = ECommunicationServer.Services.RegistracePojistenceWebReference;
using PojisteniRef = ECommunicationServer.Services.StavPojisteniWebReference;

namespace ECommunicationServer.Tests
{
    public class CacheAndTaskTests
    {
        /// <summary>
        /// Every test shares this counter, so tests compare differences against a value read
        /// earlier rather than absolute counts.
        /// </summary>
        static int Requests { get { return TestEnvironment.StandIn.RequestCount; } }

        /// <summary>
        /// Every call uses the same insurance number and varies only the day of kDatu, which lets
        /// tests aim at separate cache records; ExpiryDropsOldRecords, for instance, saves records
        /// for days 2 and 3.
        /// </summary>
        static stavPojisteniB2B Pojisteni(int day)
        {
            return new stavPojisteniB2B { cisloPojistence = "7001010001", kDatu = new DateTime(2020, 2, day) };
        }

        /// <summary>
        /// Specialties are passed as params, so Registrace with only a number sends an empty
        /// seznamOdbornosti array.
        /// </summary>
        static registracePojistenceTyp Registrace(string cislo, params registracePojistenceTypKodOdbornosti[] odbornosti)
        {
            return new registracePojistenceTyp { cisloPojistence = cislo, kDatu = new DateTime(2020, 1, 1), kDatuSpecified = true, seznamOdbornosti = odbornosti };
        }

        [Fact]
        public void SecondQueryComesFromCacheUnlessBypassed()
        {
            var context = TestEnvironment.NewContext();
            // The first call fills the cache, and the count taken right after it is the baseline.
            context.Process_stavPojisteniB2B(Pojisteni(1), null, false);
            int asked = Requests;

            Assert.Equal("111", context.Process_stavPojisteniB2B(Pojisteni(1), null, false).stavPojisteni.kodPojistovny);
            Assert.Equal(asked, Requests);
            // Three more cached calls must leave the number of dynamic assemblies in the AppDomain
            // unchanged, so a cache hit does not add a generated assembly each time.
            int generated = AppDomain.CurrentDomain.GetAssemblies().Count(A => A.IsDynamic);
            for (int i = 0; i < 3; i++)
                context.Process_stavPojisteniB2B(Pojisteni(1), null, false);
            Assert.Equal(generated, AppDomain.CurrentDomain.GetAssemblies().Count(A => A.IsDynamic));

            // Passing true as the third argument skips the cache, and the counter must rise by
            // exactly one.
            context.Process_stavPojisteniB2B(Pojisteni(1), null, true);
            Assert.Equal(asked + 1, Requests);
        }

        [Fact]
        public void RegistrationKeyIgnoresOrderOfSpecialties()
        {
            var context = TestEnvironment.NewContext();
            // Specialties 001 and 603 are stored first; asking again with them reversed must be
            // served from the same record, so the cache key cannot depend on the order of
            // seznamOdbornosti.
            context.Process_RegistracePojistencePZSB2B(Registrace("7001010001", registracePojistenceTypKodOdbornosti.Item001, registracePojistenceTypKodOdbornosti.Item603), null, false);
            int asked = Requests;

            var cached = context.Process_RegistracePojistencePZSB2B(Registrace("7001010001", registracePojistenceTypKodOdbornosti.Item603, registracePojistenceTypKodOdbornosti.Item001), null, false);
            Assert.Equal(2, cached.seznamOdbornosti.Length);
            Assert.Equal(asked, Requests);
        }

        [Fact]
        public void PendingRegistrationIsAskedAtMostThreeTimesAndNotStored()
        {
            var context = TestEnvironment.NewContext();
            int asked = Requests;
            // 9101010004 answers ItemM1. One query costs three requests (asked+3), and because the
            // result is not stored, an identical second query costs three more (asked+6).
            Assert.Equal(RegistraceRef.StavVyrizeniPozadavkuTyp.ItemM1, context.Process_RegistracePojistencePZSB2B(Registrace("9101010004"), null, false).stavVyrizeniPozadavku);
            Assert.Equal(asked + 3, Requests);
            context.Process_RegistracePojistencePZSB2B(Registrace("9101010004"), null, false);
            Assert.Equal(asked + 6, Requests);

            // 9001010003 also takes three requests in total (asked+9) before ending as Item1 with
            // a filled specialty entry.
            var processed = context.Process_RegistracePojistencePZSB2B(Registrace("9001010003"), null, false);
            Assert.Equal(RegistraceRef.StavVyrizeniPozadavkuTyp.Item1, processed.stavVyrizeniPozadavku);
            Assert.Equal("12345001", processed.seznamOdbornosti[0].ICP);
            Assert.Equal(asked + 9, Requests);
        }

        /// <summary>
        /// Runs once for each of four TimeUnits values, all with CacheExpiration 2.
        /// </summary>
        [Theory]
        [InlineData(TimeUnits.Hours)]
        [InlineData(TimeUnits.Minutes)]
        [InlineData(TimeUnits.CalendaryDays)]
        [InlineData(TimeUnits.CalendaryYears)]
        public void ExpiryDropsOldRecords(TimeUnits units)
        {
            // limit is the creation time a record must be newer than to remain valid. For Hours
            // and Minutes it lies two units back; for CalendaryDays it is the start of yesterday,
            // and for CalendaryYears the first of January of last year. For example, with Hours at
            // 10:00 the limit is 08:00.
            DateTime now = DateTime.Now, limit;
            switch (units)
            {
                case TimeUnits.Hours: limit = now.AddHours(-2); break;
                case TimeUnits.Minutes: limit = now.AddMinutes(-2); break;
                case TimeUnits.CalendaryDays: limit = now.Date.AddDays(-1); break;
                default: limit = new DateTime(now.Year - 1, 1, 1); break;
            }
            var settings = TestEnvironment.Settings();
            settings.CacheExpiration = 2;
            settings.CacheExpirationUnits = units;
            var context = TestEnvironment.NewContext(settings);
            var cached = new stavPojisteniB2BOdpoved { stavPojisteni = new stavPojisteniTyp { kodPojistovny = "999" }, stavVyrizeniPozadavku = PojisteniRef.StavVyrizeniPozadavkuTyp.Item1 };
            // The day 2 record is created one minute before the limit and the day 3 record one
            // minute after; both hold the answer 999 with Item1.
            foreach (var record in new[] { new { Day = 2, Created = limit.AddMinutes(-1) }, new { Day = 3, Created = limit.AddMinutes(1) } })
            {
                // Records go straight into the static LocalPersistor, and each ValidityDate
                // matches the kDatu of the later query so that the query can find it.
                ClientContext.LocalPersistor.SaveCacheRecord(new CacheRecord { Type = RecordType.stavPojisteniB2B, Key = "7001010001", ValidityDate = new DateTime(2020, 2, record.Day), Created = record.Created, Data = ResponseSerializer.SerializeResponse(cached) });
            }

            // The day 2 record is too old, so the query reaches the server and gets 111; the day 3
            // record is still fresh, so its 999 is returned.
            Assert.Equal("111", context.Process_stavPojisteniB2B(Pojisteni(2), null, false).stavPojisteni.kodPojistovny);
            Assert.Equal("999", context.Process_stavPojisteniB2B(Pojisteni(3), null, false).stavPojisteni.kodPojistovny);
        }

        [Fact]
        public void ExecuteTasksFillsEachTaskAndKeepsFailuresApart()
        {
            // The last task has a blank cisloPojistence and is expected to fail with a
            // SoapException, while the other three carry valid queries.
            var tasks = new B2BTask[]
            {
                new stavPojisteniB2BTask(Pojisteni(10)),
                new stavSmlouvyICPICPPB2BTask(new stavSmlouvyICPICPPB2BZadost { ICP_ICPP = 12345001, kDatu = new DateTime(2020, 1, 1) }),
                new InfoRegPojKeKapitaciB2BTask(new kapitacniRegistrace { cisloPojistence = "7001010001", kDatu = new DateTime(2020, 1, 1), kDatuSpecified = true }),
                new RegistracePojistencePZSB2BTask(new registracePojistenceTyp { cisloPojistence = " " }),
            };
            TestEnvironment.NewContext().ExecuteTasks(tasks);

            Assert.Equal("111", ((stavPojisteniB2BTask)tasks[0]).Response.stavPojisteni.kodPojistovny);
            Assert.Equal("Olomouc", ((stavSmlouvyICPICPPB2BTask)tasks[1]).Response.stavSmlouvyPZP.misto);
            Assert.Equal("12345000", ((InfoRegPojKeKapitaciB2BTask)tasks[2]).Response.kapitace.ICZ);
            // A failure lands in that task's Error and leaves its Response null; ExecuteTasks does
            // not throw, and the other tasks keep their responses.
            Assert.All(new[] { tasks[0], tasks[1], tasks[2] }, T => Assert.Null(T.Error));
            Assert.IsType<SoapException>(tasks[3].Error);
            Assert.Null(((RegistracePojistencePZSB2BTask)tasks[3]).Response);

            var context = TestEnvironment.NewContext();
            // The query is cached first, then 65 identical tasks run in one ExecuteTasks call, and
            // each of them must get 111.
            context.Process_stavPojisteniB2B(Pojisteni(11), null, false);
            var many = Enumerable.Range(0, 65).Select(I => new stavPojisteniB2BTask(Pojisteni(11))).ToArray();
            context.ExecuteTasks(many);
            Assert.All(many, T => Assert.Equal("111", T.Response.stavPojisteni.kodPojistovny));
        }

        /// <summary>
        /// ContextProbeTask records OperationContext.Current at the moment ExecuteCore runs, which
        /// reveals the context the runner set up for it.
        /// </summary>
        class ContextProbeTask : B2BTask
        {
            public OperationContext Seen;
            internal override void ExecuteCore(CallContext context, string gwUser) { Seen = OperationContext.Current; }
        }

        [Fact]
        public void TasksRunInTheCapturedOperationContextAndGiveTheThreadItsOwnBack()
        {
            // The channel factory only supplies IContextChannel objects for building two distinct
            // OperationContexts; no message is sent.
            var factory = new ChannelFactory<IWcfHost>(new BasicHttpBinding(), TestEnvironment.StandInPrefix);
            OperationContext own = new OperationContext((IContextChannel)factory.CreateChannel()), captured = new OperationContext((IContextChannel)factory.CreateChannel());
            var tasks = new[] { new ContextProbeTask(), new ContextProbeTask() };
            var flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            // own stands for the caller's context and captured for the one handed to the runner.
            OperationContext.Current = own;
            try
            {
                // ExecuteMultipleParallelCore is private and static, so it is invoked by
                // reflection with the tasks, a CallContext, a user name and the captured context.
                // Each task must see captured, and afterwards the calling thread must have own
                // back.
                typeof(B2BTask).GetMethod("ExecuteMultipleParallelCore", flags).Invoke(null, new object[] { tasks, new CallContext(), "tester", captured });
                Assert.All(tasks, T => Assert.Same(captured, T.Seen));
                Assert.Same(own, OperationContext.Current);
                // ExecuteInternal, the single-task path, is checked the same way on the first
                // task.
                typeof(B2BTask).GetMethod("ExecuteInternal", flags).Invoke(tasks[0], new object[] { new CallContext(), "tester", captured });
                Assert.Same(own, OperationContext.Current);
            }
            finally
            {
                // Clearing OperationContext.Current in finally keeps the probe contexts from
                // carrying over to later tests on this thread.
                OperationContext.Current = null;
            }
        }
    }
}
