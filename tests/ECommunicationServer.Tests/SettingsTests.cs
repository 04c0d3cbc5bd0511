/*
 * Checks that ServerSettings and ClientCommunicationSettings keep their values through XML and
 * Clone, with equality decided by Equals. Each type is tried with one set of changed values and
 * one set of default-like values. The assertions also show that default cache values are left out
 * of the XML and that FillFromXml restores fields on an existing object.
 */
using System.Net;
using CGM.Tools.Certificates;
using ECommunicationServer.Configuration;
using Xunit;

namespace ECommunicationServer.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ServerSettingsSurviveXmlAndClone()
        {
            var changed = new ServerSettings
            {
                AuthenticationCertificateInfo = new CertificateInfo("CN=Test CA", "0A1B"),
                CacheExpiration = 5,
                CacheExpirationUnits = TimeUnits.CalendaryDays,
                B2BServicesTimeout = 17,
                SecurityProtocol = SecurityProtocolType.Tls12,
            };
            // One hour is what the assertion below treats as default: the XML for these values
            // contains no "cache" element, and the value must still parse back equal.
            var defaults = new ServerSettings { CacheExpiration = 1, CacheExpirationUnits = TimeUnits.Hours };

            foreach (var settings in new[] { changed, defaults })
            {
                Assert.Equal(settings, ServerSettings.FromXml(settings.ToXml()));
                Assert.Equal(settings, settings.Clone());
            }
            Assert.Contains("expiration=\"5\"", changed.ToXml());
            Assert.DoesNotContain("cache", defaults.ToXml());
            Assert.NotEqual(defaults, changed);
        }

        [Fact]
        public void ClientSettingsSurviveXmlAndClone()
        {
            // The nested LocalServerSettings is changed as well, so the round trip must carry it;
            // the assertion after the loop checks its expiration of 3.
            var changed = new ClientCommunicationSettings { UseGateway = true, GatewayServer = "tcp://server:1/x.rem", GatewayIsCgmServer = false };
            changed.LocalServerSettings.CacheExpiration = 3;
            var defaults = new ClientCommunicationSettings { UseGateway = false, GatewayServer = "localhost" };

            foreach (var settings in new[] { changed, defaults })
            {
                var copy = ClientCommunicationSettings.FromXml(settings.ToXml());
                Assert.Equal(settings, copy);
                Assert.Equal(settings, settings.Clone());
            }
            Assert.Equal(3, ClientCommunicationSettings.FromXml(changed.ToXml()).LocalServerSettings.CacheExpiration);
            // Settings without a gateway and with a plain server name count as empty.
            Assert.True(defaults.IsEmpty);

            // The flag is set before loading, so equality with defaults shows that FillFromXml
            // resets it to the value the XML of defaults implies.
            var reloaded = new ClientCommunicationSettings { GatewayIsCgmServer = false };
            reloaded.FillFromXml(defaults.ToXml());
            Assert.Equal(defaults, reloaded);
        }
    }
}
