// Stand-in for the health insurer's B2B web services: an HTTP listener answering the SOAP calls of
// the six services at <base URL><service name>, computing each answer from the request and its own
// data file (data.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace B2BServices
{
    public sealed class B2BServiceStandIn : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        readonly HttpListener _listener = new HttpListener();
        readonly XElement _data;
        readonly Dictionary<string, int> _pending = new Dictionary<string, int>();
        int _requestCount;

        /// <summary>Starts listening at the prefix (for example http://127.0.0.1:8740/).</summary>
        public B2BServiceStandIn(string prefix, string dataFile)
        {
            _data = XElement.Load(dataFile);
            foreach (var n in _data.Elements("nevyrizeno"))
                _pending[(string)n.Attribute("cislo")] = (int)n.Attribute("pocet");
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>Number of SOAP requests answered so far.</summary>
        public int RequestCount { get { return _requestCount; } }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8740/";
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
            using (new B2BServiceStandIn(prefix, dataFile))
            {
                Console.WriteLine("B2B stand-in listening on " + prefix);
                Console.Out.Flush();
                new ManualResetEvent(false).WaitOne();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            XElement body;
            int status = 200;
            try
            {
                string service = context.Request.Url.Segments.Last();
                XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                lock (_data)
                    body = Process(service, request);
                Interlocked.Increment(ref _requestCount);
            }
            catch (Exception e)
            {
                status = 500;
                body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message), new XElement("detail"));
            }

            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        XElement Process(string service, XElement request)
        {
            switch (service)
            {
                case "stavPojisteniB2B": return StavPojisteni(Expect(request, "http://xmlns.gemsystem.cz/stavPojisteniB2B", "stavPojisteniB2B"));
                case "stavSmlouvyICPICPPB2B": return StavSmlouvy(Expect(request, "http://xmlns.gemsystem.cz/stavSmlouvyICPICPPB2B", "stavSmlouvyICPICPPB2BZadost"));
                case "InfoRegPojKeKapitaciB2B": return Kapitace(Expect(request, "http://xmlns.gemsystem.cz/InfoRegPojKeKapitaciB2B", "infoRegPojKeKapitaciB2BPozadavek"));
                case "RegistracePojistencePZSB2B": return Registrace(Expect(request, "http://xmlns.gemsystem.cz/B2B/RegistracePojistencePZSB2B/1", "registracePojistencePZSB2BDotaz"));
                case "OvereniPoskytnutePeceB2B": return Pece(Expect(request, "http://vzp.cz/Outcome/OvereniPoskytnutePece/1", "overeniPoskytnutePeceDotaz"));
                case "ZiskejInfoOUctuB2B": return Ucet(Expect(request, "http://xmlns.gemsystem.cz/ZiskejInfoOUctuB2B", "ZiskejInfoOUctuB2BPozadavek"));
                default: throw new InvalidOperationException("Unknown service '" + service + "'.");
            }
        }

        static XElement Expect(XElement request, XNamespace ns, string name)
        {
            if (request.Name != ns + name)
                throw new InvalidOperationException(string.Format("Expected element '{0}', got '{1}'.", ns + name, request.Name));
            return request;
        }

        static string Required(XElement parent, string name)
        {
            string value = (string)parent.Element(parent.Name.Namespace + name);
            if (string.IsNullOrWhiteSpace(value))
                throw new InvalidOperationException("Element '" + name + "' is missing.");
            return value.Trim();
        }

        static DateTime Date(string value)
        {
            return DateTime.ParseExact(value.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        static bool Valid(XElement item, string from, string to, DateTime date)
        {
            return Date((string)item.Attribute(from)) <= date && date <= Date((string)item.Attribute(to));
        }

        static XElement Answer(XNamespace ns, string name, int status, params object[] content)
        {
            return new XElement(ns + name, content, new XElement(ns + "stavVyrizeniPozadavku", status));
        }

        static XElement[] Elements(XNamespace ns, XElement item, params string[] names)
        {
            return names.Select(N => new XElement(ns + N.Split('=')[0], (string)item.Attribute(N.Split('=').Last()))).ToArray();
        }

        static XElement KodNazev(XNamespace ns, string name, XElement item, string kod, string text, string textElement = "nazev")
        {
            // An optional code list the data leaves out is left out of the answer too.
            if (item.Attribute(kod) == null)
                return null;
            return new XElement(ns + name, new XElement(ns + "kod", (string)item.Attribute(kod)), new XElement(ns + textElement, (string)item.Attribute(text)));
        }

        XElement StavPojisteni(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            string cislo = Required(request, "cisloPojistence");
            DateTime date = Date(Required(request, "kDatu"));
            var person = _data.Elements("pojistenec").FirstOrDefault(P => (string)P.Attribute("cislo") == cislo && Valid(P, "od", "do", date));
            if (person == null)
                return Answer(ns, "stavPojisteniB2BOdpoved", 0);
            return Answer(ns, "stavPojisteniB2BOdpoved", 1,
                new XElement(ns + "stavPojisteni", Elements(ns, person, "stav", "kodPojistovny=pojistovna", "nazevPojistovny", "pojisteniKod")));
        }

        XElement StavSmlouvy(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            int icp = int.Parse(Required(request, "ICP_ICPP"), CultureInfo.InvariantCulture);
            DateTime date = Date(Required(request, "kDatu"));
            var contract = _data.Elements("smlouva").FirstOrDefault(S => (int)S.Attribute("icp") == icp && Valid(S, "od", "do", date));
            if (contract == null)
                return Answer(ns, "stavSmlouvyICPICPPB2BOdpoved", 0);
            return Answer(ns, "stavSmlouvyICPICPPB2BOdpoved", 1,
                new XElement(ns + "stavSmlouvyPZP", Elements(ns, contract, "ICP=icp", "odbornost", "datumOd=od", "datumDo=do", "nazevZZ", "nazevP", "ulice", "misto", "psc", "prijmeniJmeno")));
        }

        XElement Kapitace(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            string cislo = Required(request, "cisloPojistence");
            DateTime date = Date(Required(request, "kDatu"));
            var registration = _data.Elements("kapitace").FirstOrDefault(K => (string)K.Attribute("cislo") == cislo && Valid(K, "od", "do", date));
            if (registration == null)
                return Answer(ns, "infoRegPojKeKapitaciB2BOdpoved", 0);
            return Answer(ns, "infoRegPojKeKapitaciB2BOdpoved", 1,
                new XElement(ns + "kapitace", Elements(ns, registration, "cisloPojistence=cislo", "ICZ=icz", "ICP=icp", "nazevSZZ"),
                    KodNazev(ns, "zdravotniPojistovna", registration, "pojistovna", "zkratka", "zkratka"),
                    KodNazev(ns, "odbornost", registration, "odbornost", "nazevOdbornosti"),
                    KodNazev(ns, "uzemniPracoviste", registration, "pracoviste", "nazevPracoviste"),
                    new XElement(ns + "datumRegistrace", (string)registration.Attribute("od"))));
        }

        XElement Registrace(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            string cislo = Required(request, "cisloPojistence");
            string kDatu = (string)request.Element(ns + "kDatu");
            DateTime date = string.IsNullOrEmpty(kDatu) ? DateTime.Today : Date(kDatu);
            var specialties = request.Elements(ns + "seznamOdbornosti").Elements(ns + "kodOdbornosti").Select(K => K.Value).ToList();
            var id = new XElement(ns + "idZpravy", Guid.NewGuid().ToString("N"));

            int pending;
            if (_pending.TryGetValue(cislo, out pending) && pending > 0)
            {
                _pending[cislo] = pending - 1;
                return Answer(ns, "registracePojistencePZSB2BOdpoved", -1, id);
            }

            var found = _data.Elements("registrace")
                .Where(R => (string)R.Attribute("cislo") == cislo && Valid(R, "zahajeni", "ukonceni", date))
                .Where(R => specialties.Count == 0 || specialties.Contains((string)R.Attribute("odbornost")))
                .ToList();
            if (found.Count == 0)
                return Answer(ns, "registracePojistencePZSB2BOdpoved", 0, id);
            return Answer(ns, "registracePojistencePZSB2BOdpoved", 1, id, new XElement(ns + "cisloPojistence", cislo),
                new XElement(ns + "seznamOdbornosti", found.Select(R => new XElement(ns + "odbornost",
                    Elements(ns, R, "ICZ=icz", "ICP=icp", "nazevICP", "nazevSZZ"),
                    KodNazev(ns, "zdravotniPojistovna", R, "pojistovna", "zkratka", "zkratka"),
                    KodNazev(ns, "odbornost", R, "odbornost", "nazevOdbornosti"),
                    Elements(ns, R, "datumRegistrace=registrace", "datumZahajeni=zahajeni", "datumUkonceni=ukonceni")))));
        }

        XElement Pece(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            var body = request.Element(ns + "teloPozadavku");
            if (body == null)
                throw new InvalidOperationException("Element 'teloPozadavku' is missing.");
            string cislo = Required(body, "cisloPojistence");
            var codes = body.Elements(ns + "kodyPece").Elements(ns + "kodPece").Select(K => K.Value).ToList();
            if (codes.Count == 0)
                throw new InvalidOperationException("Element 'kodyPece' is missing.");

            var header = new object[] { new XElement(ns + "casOdpovedi", DateTime.Now.ToString("s")), new XElement(ns + "idZpravy", Guid.NewGuid().ToString("N")), new XElement(ns + "poradiOdpovedi", 1) };
            if (!_data.Elements("pojistenec").Any(P => (string)P.Attribute("cislo") == cislo))
                return new XElement(ns + "overeniPoskytnutePeceOdpoved", header, new XElement(ns + "stavVyrizeniPozadavku", 0));

            return new XElement(ns + "overeniPoskytnutePeceOdpoved", header, new XElement(ns + "stavVyrizeniPozadavku", 1),
                codes.Select(code =>
                {
                    var care = _data.Elements("pece").Where(P => (string)P.Attribute("cislo") == cislo && (string)P.Attribute("kod") == code).ToList();
                    return new XElement(ns + "teloOdpovedi", new XElement(ns + "kodPece", code), new XElement(ns + "peceEvidovana", care.Count > 0 ? "A" : "N"),
                        care.Select(P => new XElement(ns + "evidovanaUznanaPece", Elements(ns, P, "datumProvedeni=datum", "iczPoskytovatele=icz", "mnozstvi"))));
                }));
        }

        XElement Ucet(XElement request)
        {
            XNamespace ns = request.Name.Namespace;
            var account = _data.Element("ucet");
            return new XElement(ns + "ZiskejInfoOUctuB2BOdpoved",
                Elements(ns, account, "nazevUctu=nazev", "typSubjektu", "identifikatorSubjektu=identifikator", "stav", "protokol"),
                account.Elements("certifikat").Select(C => new XElement(ns + "certifikat", Elements(ns, C, "serioveCislo", "typ", "platnost", "platnostDo"))));
        }
    }
}
