/*
 * Maps a customer category and a service name to fixed throttling values. Create checks the name
 * and picks a table for the category, and that table picks the values by exact service name; an
 * unknown category or name throws ArgumentException. While its sequencer is still null,
 * WebMethodWrapper calls Create and passes MaxRequestsPerInterval and Interval to a new
 * ServiceSequencer. In every table, category 2 values are four times category 1, and category 3
 * values are five times category 2, while Interval stays the same.
 */
using System;
using System.ComponentModel;

namespace ECommunicationServer.Services
{
    /// <summary>
    /// The attribute only marks the type for designers. The values stay fixed because the
    /// constructor is private and the setters are called only there.
    /// </summary>
    [ImmutableObject(true)]
    public class ServiceLimitations
    {
        /// <summary>
        /// Being private, this leaves Create as the only way to get an instance. Arguments are
        /// stored unchecked; ServiceSequencer validates the two it receives.
        /// </summary>
        private ServiceLimitations(int maxRequestsPerInterval, int interval, int maxRequestsPerDay)
        {
            MaxRequestsPerInterval = maxRequestsPerInterval;
            Interval = interval;
            MaxRequestsPerDay = maxRequestsPerDay;
        }


        /// <summary>
        /// Number of calls ServiceSequencer lets through within any Interval window, for example 8
        /// for category 2 stavPojisteniB2B.
        /// </summary>
        public int MaxRequestsPerInterval
        {
            get;
            private set;
        }


        /// <summary>
        /// Window length in milliseconds, as ServiceSequencer reads it. It is 5000 for most
        /// services and 3600 for StavCertifikatuB2B in every category.
        /// </summary>
        public int Interval
        {
            get;
            private set;
        }


        /// <summary>
        /// Daily quota, ranging from 5 for category 1 StavCertifikatuB2B up to 1000000 for category
        /// 3 stavPojisteniB2B.
        /// </summary>
        public int MaxRequestsPerDay
        {
            get;
            private set;
        }


        /// <summary>
        /// Example: Create(2, "StavCertifikatuB2B") goes to CreateForCategory2 and returns (8,
        /// 3600, 20), allowing at most 8 calls per 3600 ms.
        /// </summary>
        public static ServiceLimitations Create(int customerCategory, string serviceName)
        {
            // An empty name is also rejected with ArgumentNullException, not only null.
            if (String.IsNullOrEmpty(serviceName))
                throw new ArgumentNullException("serviceName");

            // Only categories 1 to 3 have tables, so any other value, including 0 or a negative
            // number, falls through to the throw below.
            switch (customerCategory)
            {
                case 1: return CreateForCategory1(serviceName);
                case 2: return CreateForCategory2(serviceName);
                case 3: return CreateForCategory3(serviceName);
            }

            throw new ArgumentException("Service limitations for customer category '" + customerCategory + "' are not implemented.");
        }


        /// <summary>
        /// Names are matched exactly and case-sensitively, so "StavPojisteniB2B" would throw. The
        /// labels must keep the same spelling that WebMethodWrapper appends to the service URL.
        /// </summary>
        private static ServiceLimitations CreateForCategory1(string serviceName)
        {
            switch (serviceName)
            {
                // These sixteen names share one row of values in each table.
                case "FakturaZaDavkyB2B":
                case "nastaveniB2BUctu":
                case "nastaveniB2BUctu2":
                case "FakturaZaObdobiB2B":
                case "InfoRegPojKeKapitaciB2B":
                case "OverPrukazPojistenceB2B":
                case "RegistracePojistencePZSB2B":
                case "PlatnostSmlouvySZZB2B":
                case "stavSmlouvyICPICPPB2B":
                case "PrevzetiSouboruDavekZPB2B":
                case "PrubehPojisteniDleSouboruB2B":
                case "VyhledejSZZB2B":
                case "WSSPotvrzeniPrijetiZpravy":
                case "WSSZiskejAvizo":
                case "WSSOdesliZpravu":
                case "WSSZiskejZpravu":
                    return new ServiceLimitations(2, 5000, 5000);

                // These four names keep the per-interval limit of the group above but get a tenth
                // of its daily quota.
                case "WSSPotvrzeniZprav":
                case "WSSOdeslaniZprav":
                case "WSSPrijemZprav":
                case "WSSAvizo":
                    return new ServiceLimitations(2, 5000, 500);

                case "InformaceOSubjektuB2B":
                    return new ServiceLimitations(10, 5000, 20000);

                case "PrubehPojisteniDruhB2B":
                    return new ServiceLimitations(6, 5000, 10000);

                // Uses a 3600 ms window and a daily cap of 5, the smallest cap in any table.
                case "StavCertifikatuB2B":
                    return new ServiceLimitations(2, 3600 , 5);

                case "stavPojisteniB2B":
                    return new ServiceLimitations(2, 5000, 50000);

                case "ZiskejInfoOUctuB2B":
                    return new ServiceLimitations(2, 5000, 500);

                case "OvereniPoskytnutePeceB2B":
                    return new ServiceLimitations(2, 5000, 5000);

                // A new service needs a case in all three tables, or it throws here.
                default:
                    throw new ArgumentException("Unknown service name '" + serviceName + "'.");
            }
        }


        /// <summary>
        /// InformaceOSubjektuB2B, for example, goes from (10, 5000, 20000) in category 1 to (40,
        /// 5000, 80000) here.
        /// </summary>
        private static ServiceLimitations CreateForCategory2(string serviceName)
        {
            switch (serviceName)
            {
                case "FakturaZaDavkyB2B":
                case "nastaveniB2BUctu":
                case "nastaveniB2BUctu2":
                case "FakturaZaObdobiB2B":
                case "InfoRegPojKeKapitaciB2B":
                case "OverPrukazPojistenceB2B":
                case "RegistracePojistencePZSB2B":
                case "PlatnostSmlouvySZZB2B":
                case "stavSmlouvyICPICPPB2B":
                case "PrevzetiSouboruDavekZPB2B":
                case "PrubehPojisteniDleSouboruB2B":
                case "VyhledejSZZB2B":
                case "WSSPotvrzeniPrijetiZpravy":
                case "WSSZiskejAvizo":
                case "WSSOdesliZpravu":
                case "WSSZiskejZpravu":
                    return new ServiceLimitations(8, 5000, 20000);

                case "WSSPotvrzeniZprav":
                case "WSSOdeslaniZprav":
                case "WSSPrijemZprav":
                case "WSSAvizo":
                    return new ServiceLimitations(8, 5000, 2000);

                case "InformaceOSubjektuB2B":
                    return new ServiceLimitations(40, 5000, 80000);

                case "PrubehPojisteniDruhB2B":
                    return new ServiceLimitations(24, 5000, 40000);

                case "StavCertifikatuB2B":
                    return new ServiceLimitations(8, 3600, 20);
                
                case "stavPojisteniB2B":
                    return new ServiceLimitations(8, 5000, 200000);

                case "ZiskejInfoOUctuB2B":
                    return new ServiceLimitations(8, 5000, 2000);

                case "OvereniPoskytnutePeceB2B":
                    return new ServiceLimitations(8, 5000, 20000);

                default:
                    throw new ArgumentException("Unknown service name '" + serviceName + "'.");
            }
        }


        /// <summary>
        /// These values are twenty times category 1 apart from Interval; stavPojisteniB2B rises
        /// from (2, 5000, 50000) to (40, 5000, 1000000).
        /// </summary>
        private static ServiceLimitations CreateForCategory3(string serviceName)
        {
            switch (serviceName)
            {
                case "FakturaZaDavkyB2B":
                case "nastaveniB2BUctu":
                case "nastaveniB2BUctu2":
                case "FakturaZaObdobiB2B":
                case "InfoRegPojKeKapitaciB2B":
                case "OverPrukazPojistenceB2B":
                case "RegistracePojistencePZSB2B":
                case "PlatnostSmlouvySZZB2B":
                case "stavSmlouvyICPICPPB2B":
                case "PrevzetiSouboruDavekZPB2B":
                case "PrubehPojisteniDleSouboruB2B":
                case "VyhledejSZZB2B":
                case "WSSPotvrzeniPrijetiZpravy":
                case "WSSZiskejAvizo":
                case "WSSOdesliZpravu":
                case "WSSZiskejZpravu":
                    return new ServiceLimitations(40, 5000, 100000);

                case "WSSPotvrzeniZprav":
                case "WSSOdeslaniZprav":
                case "WSSPrijemZprav":
                case "WSSAvizo":
                    return new ServiceLimitations(40, 5000, 10000);

                case "InformaceOSubjektuB2B":
                    return new ServiceLimitations(200, 5000, 400000);

                case "PrubehPojisteniDruhB2B":
                    return new ServiceLimitations(120, 5000, 200000);

                case "StavCertifikatuB2B":
                    return new ServiceLimitations(40, 3600, 100);

                case "stavPojisteniB2B":
                    return new ServiceLimitations(40, 5000, 1000000);

                case "ZiskejInfoOUctuB2B":
                    return new ServiceLimitations(40, 5000, 10000);

                case "OvereniPoskytnutePeceB2B":
                    return new ServiceLimitations(40, 5000, 100000);

                default:
                    throw new ArgumentException("Unknown service name '" + serviceName + "'.");
            }
        }
    }
}
