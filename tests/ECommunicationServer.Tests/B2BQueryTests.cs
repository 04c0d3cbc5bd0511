/*
 * Exercises ClientContext's B2B query methods against the environment TestEnvironment builds. Each
 * test sends one request whose number the canned answers know and one they do not, then checks the
 * fields mapped into the web-reference response types. The namespace aliases keep apart the
 * StavVyrizeniPozadavkuTyp enum that each web reference generates on its own, since every one of
 * them has members named Item0 and Item1. A nested probe class opens up the protected
 * GetWebRequest of EkrSoapHttpClientProtocol, so a test can check which settings carry over onto
 * the built request.
 */
using System;
using System.Linq;
using System.Net;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;
using ECommunicationServer.Services.StavPojisteniWebReference;
using ECommunicationServer.Services.StavSmlouvyWebReference;
using Xunit;
using Pojisteni = ECommunicationServer.Services.StavPojisteniWebReference;
using Smlouvy = ECommunicationServer.Services.StavSmlouvyWebReference;
using Kapitace = ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using Registrace = ECommunicationServer.Services.RegistracePojistenceWebReference;
using Pece = ECommunicationServer.Services.OvereniPoskytnutePeceWebReference;

namespace ECommunicationServer.Tests
{
    public class B2BQueryTests
    {
        [Fact]
        public void StavPojisteni()
        {
            // Each test builds its own context through TestEnvironment.NewContext rather than
            // sharing one.
            var context = TestEnvironment.NewContext();
            // The third argument false lets a repeated query be served from the cache;
            // CacheAndTaskTests shows that passing true sends the request to the server again even
            // when a cached answer exists.
            var found = context.Process_stavPojisteniB2B(new stavPojisteniB2B { cisloPojistence = "7001010001", kDatu = new DateTime(2020, 1, 1) }, null, false);
            // Item1 comes with a filled stavPojisteni object, whose code, name, kind and state are
            // each checked.
            Assert.Equal(Pojisteni.StavVyrizeniPozadavkuTyp.Item1, found.stavVyrizeniPozadavku);
            Assert.Equal("111", found.stavPojisteni.kodPojistovny);
            Assert.Equal("Všeobecná zdravotní pojišťovna ČR", found.stavPojisteni.nazevPojistovny);
            Assert.Equal("P", found.stavPojisteni.pojisteniKod);
            Assert.Equal("1", found.stavPojisteni.stav);

            // A second number at the same date must come back as Item0 with no stavPojisteni
            // object at all, not an empty one, so callers have to check for null before reading
            // its fields.
            var outsidePeriod = context.Process_stavPojisteniB2B(new stavPojisteniB2B { cisloPojistence = "8001010002", kDatu = new DateTime(2020, 1, 1) }, null, false);
            Assert.Equal(Pojisteni.StavVyrizeniPozadavkuTyp.Item0, outsidePeriod.stavVyrizeniPozadavku);
            Assert.Null(outsidePeriod.stavPojisteni);
        }

        [Fact]
        public void StavSmlouvy()
        {
            var context = TestEnvironment.NewContext();
            // ICP_ICPP is numeric in the request, while the answer's ICP is a string, so 12345001
            // is expected back as the text "12345001"; odbornost keeps its leading zeros as "001".
            var found = context.Process_stavSmlouvyICPICPPB2B(new stavSmlouvyICPICPPB2BZadost { ICP_ICPP = 12345001, kDatu = new DateTime(2020, 1, 1) }, null, false);
            Assert.Equal(Smlouvy.StavVyrizeniPozadavkuTyp.Item1, found.stavVyrizeniPozadavku);
            Assert.Equal("12345001", found.stavSmlouvyPZP.ICP);
            Assert.Equal("001", found.stavSmlouvyPZP.odbornost);
            Assert.Equal(new DateTime(2005, 1, 1), found.stavSmlouvyPZP.datumOd);
            Assert.Equal("Olomouc", found.stavSmlouvyPZP.misto);
            Assert.Equal("Vzorný Jan", found.stavSmlouvyPZP.prijmeniJmeno);

            // 99999 matches no contract in the answers, so the result must be Item0 with
            // stavSmlouvyPZP left null.
            var unknown = context.Process_stavSmlouvyICPICPPB2B(new stavSmlouvyICPICPPB2BZadost { ICP_ICPP = 99999, kDatu = new DateTime(2020, 1, 1) }, null, false);
            Assert.Equal(Smlouvy.StavVyrizeniPozadavkuTyp.Item0, unknown.stavVyrizeniPozadavku);
            Assert.Null(unknown.stavSmlouvyPZP);
        }

        [Fact]
        public void InfoRegPojKeKapitaci()
        {
            var context = TestEnvironment.NewContext();
            // kDatuSpecified is set alongside kDatu because XmlSerializer proxies write an
            // optional value-type element only when its Specified flag is true; without the flag
            // the date would not be sent.
            var found = context.Process_InfoRegPojKeKapitaciB2B(new kapitacniRegistrace { cisloPojistence = "7001010001", kDatu = new DateTime(2020, 1, 1), kDatuSpecified = true }, null, false);
            Assert.Equal(Kapitace.StavVyrizeniPozadavkuTyp.Item1, found.stavVyrizeniPozadavku);
            // The answer nests zdravotniPojistovna, odbornost and uzemniPracoviste, so each
            // assertion also proves that its nested object was filled rather than left null.
            Assert.Equal("12345000", found.kapitace.ICZ);
            Assert.Equal("VZP", found.kapitace.zdravotniPojistovna.zkratka);
            Assert.Equal("praktický lékař pro dospělé", found.kapitace.odbornost.nazev);
            Assert.Equal("7100", found.kapitace.uzemniPracoviste.kod);
            Assert.Equal(new DateTime(2006, 5, 13), found.kapitace.datumRegistrace);

            var unknown = context.Process_InfoRegPojKeKapitaciB2B(new kapitacniRegistrace { cisloPojistence = "1111111111", kDatu = new DateTime(2020, 1, 1), kDatuSpecified = true }, null, false);
            Assert.Equal(Kapitace.StavVyrizeniPozadavkuTyp.Item0, unknown.stavVyrizeniPozadavku);
            Assert.Null(unknown.kapitace);
        }

        [Fact]
        public void RegistracePojistencePZS()
        {
            var context = TestEnvironment.NewContext();
            // seznamOdbornosti selects the specialties to ask about; one requested code (Item603)
            // must yield exactly one entry, which Assert.Single checks and returns for the
            // assertions that follow.
            var found = context.Process_RegistracePojistencePZSB2B(new registracePojistenceTyp { cisloPojistence = "7001010001", kDatu = new DateTime(2020, 1, 1), kDatuSpecified = true, seznamOdbornosti = new[] { registracePojistenceTypKodOdbornosti.Item603 } }, null, false);
            Assert.Equal(Registrace.StavVyrizeniPozadavkuTyp.Item1, found.stavVyrizeniPozadavku);
            Assert.Equal("7001010001", found.cisloPojistence);
            var odbornost = Assert.Single(found.seznamOdbornosti);
            Assert.Equal("54321001", odbornost.ICP);
            Assert.Equal("Gynekologie", odbornost.odbornost.nazev);
            Assert.Equal("111", odbornost.zdravotniPojistovna.kod);
            Assert.Equal(new DateTime(2010, 7, 1), odbornost.datumZahajeni);

            // Here kDatu and seznamOdbornosti are left unset. The query still answers with a
            // single entry, but that entry has zdravotniPojistovna null, so code reading this list
            // must not assume every entry names an insurer.
            var withoutInsurer = context.Process_RegistracePojistencePZSB2B(new registracePojistenceTyp { cisloPojistence = "9201010005" }, null, false);
            Assert.Null(Assert.Single(withoutInsurer.seznamOdbornosti).zdravotniPojistovna);

            // For an unknown number the whole seznamOdbornosti array is null, not empty.
            var unknown = context.Process_RegistracePojistencePZSB2B(new registracePojistenceTyp { cisloPojistence = "1111111111" }, null, false);
            Assert.Equal(Registrace.StavVyrizeniPozadavkuTyp.Item0, unknown.stavVyrizeniPozadavku);
            Assert.Null(unknown.seznamOdbornosti);
        }

        /// <summary>
        /// RequestProbe carries WebServiceBinding the way a generated proxy class does. It adds
        /// nothing except a public way to call the protected GetWebRequest, so the test can inspect
        /// the HttpWebRequest the base class builds.
        /// </summary>
        [System.Web.Services.WebServiceBinding]
        class RequestProbe : Services.WebReferences.EkrSoapHttpClientProtocol
        {
            /// <summary>
            /// The URI only serves to create the request object; nothing is sent, so no server
            /// answer is involved.
            /// </summary>
            public HttpWebRequest Request() { return (HttpWebRequest)GetWebRequest(new Uri(TestEnvironment.StandInPrefix)); }
        }

        [Fact]
        public void RequestWithItsOwnSecurityProtocolKeepsCertificateAndTimeout()
        {
            // SecurityProtocol belongs to EkrSoapHttpClientProtocol, not to
            // SoapHttpClientProtocol. The test checks that setting it still leaves the client
            // certificate and the 17000 ms Timeout copied onto the built request.
            var probe = new RequestProbe { SecurityProtocol = SecurityProtocolType.Tls12, Timeout = 17000 };
            probe.ClientCertificates.Add(TestEnvironment.Certificate);
            var request = probe.Request();
            // Assert.Single fails both when the certificate is dropped and when it is attached
            // more than once.
            Assert.Single(request.ClientCertificates);
            Assert.Equal(17000, request.Timeout);
        }

        [Fact]
        public void OvereniPoskytnutePece()
        {
            var context = TestEnvironment.NewContext();
            // Unlike the other queries, this one takes no cache-bypass flag. The request nests its
            // data under teloPozadavku, and the answer holds one teloOdpovedi entry per requested
            // care code, in request order.
            var found = context.Process_OvereniPoskytnutePeceB2B(new overeniPoskytnutePeceTyp { teloPozadavku = new overeniPoskytnutePeceTeloTyp { cisloPojistence = "7001010001", kodyPece = new[] { "01021", "09513" } } }, null);
            Assert.Equal(Pece.StavVyrizeniPozadavkuTyp.Item1, found.stavVyrizeniPozadavku);
            // Under the Specified pattern of the generated type, casOdpovediSpecified must be true
            // for the response time to count as present.
            Assert.True(found.casOdpovediSpecified);
            Assert.Equal(new[] { "01021", "09513" }, found.teloOdpovedi.Select(T => T.kodPece));
            Assert.Equal(dotazovanaPeceTypPeceEvidovana.A, found.teloOdpovedi[0].peceEvidovana);
            // For the first code, two recorded entries with mnozstvi 1 and 2 are expected in that
            // order; the second entry's datumProvedeni is then read by index.
            Assert.Equal(new[] { 1, 2 }, found.teloOdpovedi[0].evidovanaUznanaPece.Select(E => E.mnozstvi));
            Assert.Equal(new DateTime(2021, 4, 12), found.teloOdpovedi[0].evidovanaUznanaPece[1].datumProvedeni);
            // The second code comes back marked N, with evidovanaUznanaPece null rather than an
            // empty array.
            Assert.Equal(dotazovanaPeceTypPeceEvidovana.N, found.teloOdpovedi[1].peceEvidovana);
            Assert.Null(found.teloOdpovedi[1].evidovanaUznanaPece);

            var unknown = context.Process_OvereniPoskytnutePeceB2B(new overeniPoskytnutePeceTyp { teloPozadavku = new overeniPoskytnutePeceTeloTyp { cisloPojistence = "1111111111", kodyPece = new[] { "01021" } } }, null);
            // An unknown number gives Item0 and no teloOdpovedi array at all.
            Assert.Equal(Pece.StavVyrizeniPozadavkuTyp.Item0, unknown.stavVyrizeniPozadavku);
            Assert.Null(unknown.teloOdpovedi);
        }

        [Fact]
        public void ZiskejInfoOUctu()
        {
            // This query takes only one argument, passed as null, and sends no request object; the
            // answer describes the account through its name, subject type, state and certificates.
            var account = TestEnvironment.NewContext().Process_ZiskejInfoOUctuB2B(null);
            Assert.Equal("Ordinace MUDr. Jan Vzorný", account.nazevUctu);
            Assert.Equal(Services.ZiskejInfoOUctuWebReference.TypSubjektuTyp.zzp, account.typSubjektu);
            Assert.Equal(Services.ZiskejInfoOUctuWebReference.stavType.Prihlaseni, account.stav);
            // The account must list exactly one certificate, of type pristupovy, whose platnostDo
            // is checked.
            var certificate = Assert.Single(account.certifikat);
            Assert.Equal(Services.ZiskejInfoOUctuWebReference.certifikatTypTyp.pristupovy, certificate.typ);
            Assert.Equal(new DateTime(2030, 12, 31), certificate.platnostDo);
        }
    }
}
