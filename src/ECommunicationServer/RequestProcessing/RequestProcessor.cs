/*
 * Validates requests for six web-service operations and answers them either from a response cache
 * or by calling the matching web-method wrapper, each wrapper kept as one lazily built instance
 * through Singleton<T>. Four operations share one path: argument checks, a cache lookup unless
 * bypassCacheSearch is set, a live call on a miss, then saving the live answer with the caller
 * identity from ctx and gwUser when its status code is not negative. The care-verification and
 * account-info operations never touch the cache, and the insured-registration operation also
 * repeats a live call whose status is -1.
 */
namespace ECommunicationServer.RequestProcessing {
    using ECommunicationServer.Cache;
    using ECommunicationServer.Configuration;
    using ECommunicationServer.Portal;
    using ECommunicationServer.Services;
    using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
    using ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;
    using ECommunicationServer.Services.RegistracePojistenceWebReference;
    using ECommunicationServer.Services.StavPojisteniWebReference;
    using ECommunicationServer.Services.StavSmlouvyWebReference;
    using ECommunicationServer.Services.ZiskejInfoOUctuWebReference;
    using System;
    using System.Data.SqlTypes;

    /// <summary>
    /// Creates T on the first read of Instance and returns that same object afterwards; each closed
    /// type such as Singleton&lt;stavPojisteniB2BWebMethodWrapper&gt; has its own static _instance
    /// and _lock, so different wrappers share no state.
    /// </summary>
    internal class Singleton<T> where T : class, new() {
        private static T _instance = null;
        private static readonly object _lock = new object();

        public static T Instance {
            get {
                // The outer check skips the lock once the instance exists; the inner check stops a
                // thread that waited on the lock from building a second T.
                if (_instance == null) {
                    lock (_lock) {
                        if (_instance == null)
                            _instance = new T();
                    }
                }

                return _instance;
            }
        }
    }

    internal static class RequestProcessor {
        public static kapitacniRegistraceResponse Process_InfoRegPojKeKapitaciB2B(kapitacniRegistrace request, CallContext ctx, string gwUser, ServerSettings settingsOverride, bool bypassCacheSearch) {
            if (request == null)
                throw new ArgumentNullException("request");
            if (string.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");
            // A default DateTime or the OLE Automation zero date (30 Dec 1899) counts as a missing
            // kDatu, so it is reported as a null argument rather than as a range error.
            if (request.kDatu == default(DateTime) || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");
            // SqlDateTime accepts 1 Jan 1753 to 31 Dec 9999, so this keeps kDatu within what the
            // SQL datetime type can hold.
            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", String.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            kapitacniRegistraceResponse response = null;
            if (!bypassCacheSearch)
                response = ResponseCache.Find_InfoRegPojKeKapitaciB2B(request.cisloPojistence, request.kDatu, settingsOverride);

            if (response == null) {
                response = Singleton<InfoRegPojKeKapitaciB2BWebMethodWrapper>.Instance.ProcessRequest(request, settingsOverride);
                // A negative status is still returned to the caller but is not saved here, so it
                // cannot be served from this cache later.
                if (response.stavVyrizeniPozadavku >= 0)
                    ResponseCache.Save(response, request.cisloPojistence, request.kDatu, ctx.Employee, ctx.User, ctx.ComputerName, gwUser);
            }

            return response;
        }

        public static overeniPoskytnutePeceOdpovedTyp Process_OvereniPoskytnutePeceB2B(overeniPoskytnutePeceTyp request, CallContext ctx, string gwUser, ServerSettings settingsOverride) {
            if (request == null)
                throw new ArgumentNullException("request");
            if (request.teloPozadavku == null)
                throw new ArgumentNullException("request.teloPozadavku");
            if (string.IsNullOrEmpty(request.teloPozadavku.cisloPojistence))
                throw new ArgumentNullException("request.teloPozadavku.cisloPojistence");
            // An empty kodyPece array is rejected just like a null one, both with
            // ArgumentNullException.
            if (request.teloPozadavku.kodyPece == null || request.teloPozadavku.kodyPece.Length < 1)
                throw new ArgumentNullException("request.teloPozadavku.kodyPece");
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // No cache is used for this operation; ctx is only checked, and the wrapper receives
            // just request and settingsOverride.
            return Singleton<OvereniPoskytnutePeceB2BWebMethodWrapper>.Instance.ProcessRequest(request, settingsOverride);
        }

        public static registracePojistenceResponse Process_RegistracePojistencePZSB2B(registracePojistenceTyp request, CallContext ctx, string gwUser, ServerSettings settingsOverride, bool bypassCacheSearch) {
            if (request == null)
                throw new ArgumentNullException("request");
            if (string.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");
            // kDatu is optional here: it is range-checked only when kDatuSpecified is set, and
            // otherwise ignored.
            if (request.kDatuSpecified && (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value))
                throw new ArgumentOutOfRangeException("request.kDatu", String.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            registracePojistenceResponse response = null;
            // The cache key here also includes seznamOdbornosti, and no lookup happens without a
            // date.
            if (!bypassCacheSearch && request.kDatuSpecified)
                response = ResponseCache.Find_RegistracePojistencePZSB2B(request.cisloPojistence, request.seznamOdbornosti, request.kDatu, settingsOverride);

            if (response == null) {
                const int RETRY_MAX_ATTEMPTS = 3;

                // Calls the wrapper up to RETRY_MAX_ATTEMPTS times: the first call always runs
                // (attempt == 0 also keeps the still-null response from being read), and each
                // later call runs only while the previous answer had status ItemM1 (-1). Three -1
                // answers in a row end the loop with attempt at 3, and that last -1 response is
                // returned without being cached.
                for (int attempt = 0; attempt < RETRY_MAX_ATTEMPTS && (attempt == 0 || response.stavVyrizeniPozadavku == ECommunicationServer.Services.RegistracePojistenceWebReference.StavVyrizeniPozadavkuTyp.ItemM1); attempt++) {
                    response = Singleton<RegistracePojistencePZSB2BWebMethodWrapper>.Instance.ProcessRequest(request, settingsOverride);
                }

                // Without a date there is no key date to store the answer under.
                if (response.stavVyrizeniPozadavku >= 0 && request.kDatuSpecified)
                    ResponseCache.Save(response, request.cisloPojistence, request.seznamOdbornosti, request.kDatu, ctx.Employee, ctx.User, ctx.ComputerName, gwUser);
            }

            return response;
        }

        public static stavPojisteniB2BOdpoved Process_stavPojisteniB2B(stavPojisteniB2B request, CallContext ctx, string gwUser, ServerSettings settingsOverride, bool bypassCacheSearch) {
            if (request == null)
                throw new ArgumentNullException("request");
            if (string.IsNullOrEmpty(request.cisloPojistence))
                throw new ArgumentNullException("request.cisloPojistence");
            if (request.kDatu == default(DateTime) || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");
            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", String.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            stavPojisteniB2BOdpoved response = null;
            if (!bypassCacheSearch)
                response = ResponseCache.Find_stavPojisteniB2B(request.cisloPojistence, request.kDatu, settingsOverride);

            if (response == null) {
                response = Singleton<stavPojisteniB2BWebMethodWrapper>.Instance.ProcessRequest(request, settingsOverride);
                if (response.stavVyrizeniPozadavku >= 0)
                    ResponseCache.Save(response, request.cisloPojistence, request.kDatu, ctx.Employee, ctx.User, ctx.ComputerName, gwUser);
            }

            return response;
        }

        public static stavSmlouvyICPICPPB2BOdpoved Process_stavSmlouvyICPICPPB2B(stavSmlouvyICPICPPB2BZadost request, CallContext ctx, string gwUser, ServerSettings settingsOverride, bool bypassCacheSearch) {
            if (request == null)
                throw new ArgumentNullException("request");
            // ICP_ICPP must be a positive number of at most eight digits.
            if (request.ICP_ICPP <= 0 || request.ICP_ICPP > 99999999)
                throw new ArgumentOutOfRangeException("ICP_ICPP", request.ICP_ICPP, "Argument is out of range of valid values.");
            if (request.kDatu == default(DateTime) || request.kDatu == DateTime.FromOADate(0))
                throw new ArgumentNullException("request.kDatu");
            if (request.kDatu < SqlDateTime.MinValue.Value || request.kDatu > SqlDateTime.MaxValue.Value)
                throw new ArgumentOutOfRangeException("request.kDatu", String.Format("Value request.kDatu '{0}' is out of range.", request.kDatu));
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // The cache key is the number written as eight invariant-culture digits, e.g. 1234
            // becomes "00001234"; the wrapper still receives the request with its numeric value
            // unchanged.
            string icpicpp = request.ICP_ICPP.ToString(System.Globalization.CultureInfo.InvariantCulture);
            icpicpp = icpicpp.PadLeft(8, '0');

            stavSmlouvyICPICPPB2BOdpoved response = null;
            if (!bypassCacheSearch)
                response = ResponseCache.Find_stavSmlouvyICPICPPB2B(icpicpp, request.kDatu, settingsOverride);

            if (response == null) {
                response = Singleton<stavSmlouvyICPICPPB2BWebMethodWrapper>.Instance.ProcessRequest(request, settingsOverride);
                if (response.stavVyrizeniPozadavku >= 0)
                    ResponseCache.Save(response, icpicpp, request.kDatu, ctx.Employee, ctx.User, ctx.ComputerName, gwUser);
            }

            return response;
        }

        public static ZiskejInfoOUctuB2BOdpovedTyp Process_ZiskejInfoOUctuB2B(ZiskejInfoOUctuB2BPozadavekTyp request, ServerSettings settingsOverride) {
            if (request == null)
                request = new ZiskejInfoOUctuB2BPozadavekTyp();

            return Singleton<ZiskejInfoOUctuB2BWebMethodWrapper>.Instance.ProcessRequest(request, settingsOverride);
        }
    }
}
