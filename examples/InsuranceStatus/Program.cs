/*
 * Asks for one insured person's insurance status on a given date through a client context that
 * does not use the gateway. It then prints how the request was handled and, when the answer
 * carries it, the insurer and its status.
 */
using System;
using System.Globalization;
using System.Linq;
using CGM.Tools.Certificates;
using ECommunicationServer;
using ECommunicationServer.Configuration;
using ECommunicationServer.Services.StavPojisteniWebReference;

namespace InsuranceStatus
{
    /// <summary>
    /// Asks the insurance status of one insured person, as a practice's program does:
    /// InsuranceStatus.exe NUMBER [yyyy-MM-dd]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            var settings = new ClientCommunicationSettings { UseGateway = false };
            var context = new ClientContext(settings, null, "MUDr. Jan Vzorný", "recepce");

            // The practice picks its client certificate from those the server can use.
            var certificate = context.LoadServerCertificates(false, false, true).First();
            // The local server authenticates with the chosen certificate, which is identified by
            // its issuer and serial number.
            settings.LocalServerSettings.AuthenticationCertificateInfo = new CertificateInfo(certificate.Issuer, certificate.SerialNumber);
            context.ClientSettings = settings;

            // args[0] is required, so a run with no arguments throws. The date is optional and
            // defaults to today, but a date not written as yyyy-MM-dd throws FormatException.
            var request = new stavPojisteniB2B
            {
                cisloPojistence = args[0],
                kDatu = args.Length > 1 ? DateTime.ParseExact(args[1], "yyyy-MM-dd", CultureInfo.InvariantCulture) : DateTime.Today,
            };
            var answer = context.Process_stavPojisteniB2B(request, null, false);

            Console.WriteLine("Stav vyřízení: {0}", answer.stavVyrizeniPozadavku);
            // stavPojisteni can be null, so the insurer line is printed only when the answer
            // includes it.
            if (answer.stavPojisteni != null)
                Console.WriteLine("Pojišťovna: {0} {1}, stav {2}", answer.stavPojisteni.kodPojistovny, answer.stavPojisteni.nazevPojistovny, answer.stavPojisteni.stav);
        }
    }
}
