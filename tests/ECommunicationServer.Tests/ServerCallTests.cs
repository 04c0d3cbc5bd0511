/*
 * Calls the server in-process through ClientContext and checks argument errors, certificate errors
 * and the failure seen when the B2B service is down. It also checks role checks, server
 * information, settings persistence, certificate listing and cache history. Each context comes
 * from TestEnvironment.NewContext, which replaces the static LocalPersistor with a fresh sample
 * one, so saved settings and cache records start empty. Role checks run in a separate application
 * domain whose configuration withholds Administrator; the results return as one joined string.
 * ErrorsTheCodeChecks stops the shared B2B service and restarts it in finally, so later tests find
 * it running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using CGM.Tools.Certificates;
using ECommunicationServer.Auth;
using ECommunicationServer.Certificates;
using ECommunicationServer.Configuration;
using ECommunicationServer.Persistence;
using ECommunicationServer.Services;
using ECommunicationServer.Services.StavPojisteniWebReference;
using VALVIVEX.Tools.Exceptions;
using Xunit;

namespace ECommunicationServer.Tests
{
    public class ServerCallTests
    {
        /// <summary>
        /// Only the day varies, within March 2020; the cache history test filters on day 5, the day
        /// its own request uses.
        /// </summary>
        static stavPojisteniB2B Request(int day)
        {
            return new stavPojisteniB2B { cisloPojistence = "7001010001", kDatu = new DateTime(2020, 3, day) };
        }

        [Fact]
        public void ErrorsTheCodeChecks()
        {
            var context = TestEnvironment.NewContext();
            // An empty insurance number gives ArgumentNullException, and a date in the year 1700
            // gives ArgumentOutOfRangeException.
            Assert.Throws<ArgumentNullException>(() => context.Process_stavPojisteniB2B(new stavPojisteniB2B { cisloPojistence = "", kDatu = DateTime.Today }, null, false));
            Assert.Throws<ArgumentOutOfRangeException>(() => context.Process_stavPojisteniB2B(new stavPojisteniB2B { cisloPojistence = "7001010001", kDatu = new DateTime(1700, 1, 1) }, null, false));

            // Empty ServerSettings carry no authentication certificate info, so the call fails
            // with MissingAuthCertificateException.
            Assert.Throws<MissingAuthCertificateException>(() => TestEnvironment.NewContext(new ServerSettings()).Process_stavPojisteniB2B(Request(1), null, false));

            // The info names an issuer and serial that match no installed certificate. The
            // resulting UserException quotes the serial as '0102'.
            var unknown = TestEnvironment.Settings(new CertificateInfo("CN=Nobody", "0102"));
            var notFound = Assert.Throws<UserException>(() => TestEnvironment.NewContext(unknown).Process_stavPojisteniB2B(Request(2), null, false));
            Assert.Contains("'0102'", notFound.Message);

            // With the B2B service disposed, the request must fail with UserWebException, whose
            // message starts with the communication-failure text. StartStandIn stores a new
            // instance, so the StandIn getter returns it from then on, even if an assertion fails.
            TestEnvironment.StandIn.Dispose();
            try
            {
                var failure = Assert.Throws<UserWebException>(() => TestEnvironment.NewContext().Process_stavPojisteniB2B(Request(3), null, false));
                Assert.StartsWith(Properties.Resources.B2B_COMMUNICATION_FAILURE, failure.Message);
            }
            finally
            {
                TestEnvironment.StartStandIn();
            }
        }

        [Fact]
        public void AdministratorCallsNeedTheRole()
        {
            // The four refusals follow the order of calls. After them, HasAuthorization is True
            // for User and False for Administrator, so the non-administrator domain still has the
            // plain user role.
            Assert.Equal("UserUnauthorizedAccessException,UserUnauthorizedAccessException,UserUnauthorizedAccessException,UserUnauthorizedAccessException|True|False",
                TestEnvironment.RunAsNonAdministrator(CallAsNonAdministrator));
        }

        static void CallAsNonAdministrator()
        {
            // No B2B service is started here: the calls are expected to be refused before a
            // request is sent. If a call got through, it would fail with a different exception and
            // break the expected string.
            var context = TestEnvironment.NewContext(startStandIn: false);
            var results = new List<string>();
            foreach (Action call in new Action[]
            {
                () => context.Process_stavPojisteniB2B(Request(4), null, true),
                () => context.Process_stavPojisteniB2B(Request(4), TestEnvironment.Settings(), false),
                () => context.Process_ZiskejInfoOUctuB2B(null),
                () => context.SaveServerSettings(new ServerSettings()),
            })
            {
                try { call(); results.Add("none"); }
                catch (Exception e) { results.Add(e.GetType().Name); }
            }
            // Results are joined into one string, because SetData on the domain is what
            // RunAsNonAdministrator reads back.
            AppDomain.CurrentDomain.SetData("result", string.Join(",", results) + "|" + context.HasAuthorization(Role.User) + "|" + context.HasAuthorization(Role.Administrator));
        }

        [Fact]
        public void ServerInformationAndSettings()
        {
            var context = TestEnvironment.NewContext();
            Assert.Equal("Test OK", context.Test());
            Assert.True(context.HasAuthorization(Role.Administrator));
            // The server runs in this process, so its identity is the test's own Windows identity
            // and it has no service name.
            Assert.Equal(WindowsIdentity.GetCurrent().Name, context.GetServerProcessWindowsIdentityName());
            Assert.Null(context.GetServerServiceName());
            Assert.False(context.GetServerUsesTestUrls());
            // LocalServerUsesTestUrls is static and shared by all contexts; it is set back to
            // false so that later tests see the default.
            ClientContext.LocalServerUsesTestUrls = true;
            Assert.True(context.GetServerUsesTestUrls());
            ClientContext.LocalServerUsesTestUrls = false;

            var settings = TestEnvironment.Settings();
            settings.CacheExpiration = 7;
            context.SaveServerSettings(settings);
            // The saved XML read straight from LocalPersistor must hold the new expiration. It
            // must also parse back to equal settings, matching what LoadServerSettings returns.
            Assert.Contains("expiration=\"7\"", ClientContext.LocalPersistor.LoadServerSettingsXml());
            Assert.Equal(settings, ServerSettings.FromXml(ClientContext.LocalPersistor.LoadServerSettingsXml()));
            Assert.Equal(settings, context.LoadServerSettings());
        }

        /// <summary>A client authentication certificate whose key usage is digital signature alone.</summary>
        const string SignatureOnlyCertificate = "MIIBqzCCAVGgAwIBAgIULlfLQb58KkMA0DHnzCNsoprZY+EwCgYIKoZIzj0EAwIwGTEXMBUGA1UEAwwOU2lnbmF0dXJlIE9ubHkwIBcNMjYxMjE0MDcxNzIxWhgPMjEyNjExMjAwNzE3MjFaMBkxFzAVBgNVBAMMDlNpZ25hdHVyZSBPbmx5MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEf/3rnBYDnllJpTzSCsb2/zDM14DZ3CPIaEOvHtmxhT82UR3auU+QcoTxTAO76IPhv9x0bslI5yTm0XYBVxWtEaN1MHMwHQYDVR0OBBYEFByXRBcpfdikv6Dw/Mjj932KyjPNMB8GA1UdIwQYMBaAFByXRBcpfdikv6Dw/Mjj932KyjPNMA8GA1UdEwEB/wQFMAMBAf8wCwYDVR0PBAQDAgeAMBMGA1UdJQQMMAoGCCsGAQUFBwMCMAoGCCqGSM49BAMCA0gAMEUCIQCCZ+XRIi8eUoIhFcQItItb304kpHkIn3D7rZIT9rDFcQIgYxzX/byNX39Xq+naY3v5wpj5BIchpi3DklBtE+3vlqA=";

        [Fact]
        public void CertificatesAndCacheHistory()
        {
            var context = TestEnvironment.NewContext();
            var made = TestEnvironment.Certificate;

            // The assertions show that these flags list both the installed client certificate and
            // a keyless one. With the second set of flags, only certificates with a private key
            // are listed, and the client certificate is marked usable for client authentication.
            var all = context.LoadServerCertificates(true, true, false);
            Assert.Contains(all, D => D.Thumbprint == made.Thumbprint);
            Assert.Contains(all, D => D.SubjectCN == "eKontrol Test Without Key");
            var usable = context.LoadServerCertificates(false, false, true);
            Assert.Contains(usable, D => D.Thumbprint == made.Thumbprint && D.UsableForClientAuthentication);
            Assert.DoesNotContain(usable, D => !D.HasPrivateKey);
            Assert.True(new CertificateDescriptor(new X509Certificate2(Convert.FromBase64String(SignatureOnlyCertificate))).UsableForClientAuthentication);

            // Lookup is by issuer and serial number, as stored in CertificateInfo; an unknown pair
            // gives null rather than an exception.
            var descriptor = context.LoadServerCertificate(made.Issuer, made.SerialNumber);
            Assert.Equal("eKontrol Test Client", descriptor.SubjectCN);
            Assert.True(descriptor.HasPrivateKey);
            Assert.Null(context.LoadServerCertificate("CN=Nobody", "0102"));

            // One request must leave exactly one cache record for its validity date. The record's
            // key is the insurance number, the employee comes from NewContext, and the computer is
            // this machine.
            context.Process_stavPojisteniB2B(Request(5), null, false);
            var history = context.LoadCacheHistory(new CacheFilter { Type = RecordType.stavPojisteniB2B, ValidityDate = new DateTime(2020, 3, 5) });
            var record = Assert.Single(history);
            Assert.Equal("7001010001", record.Key);
            Assert.Equal("MUDr. Test", record.Employee);
            Assert.Equal(Environment.MachineName, record.Computer);
        }
    }
}
