// Stand-in for the vendor tool library's certificate helpers (CGM.Tools.Certificates): only the
// members this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace CGM.Tools.Certificates
{
    /// <summary>Identifies a certificate by its issuer and serial number.</summary>
    public interface ICertificateInfo
    {
        string Issuer { get; }
        string SerialNumber { get; }
    }

    /// <summary>A certificate described by its issuer and serial number.</summary>
    public interface ICertificate
    {
        string Issuer { get; }
        string SerialNumber { get; }
    }

    /// <summary>Issuer and serial number of a certificate; equal when both match, ignoring case.</summary>
    [Serializable]
    public class CertificateInfo : ICertificateInfo
    {
        public CertificateInfo(string issuer, string serialNumber)
        {
            Issuer = issuer;
            SerialNumber = serialNumber;
        }

        public string Issuer { get; private set; }
        public string SerialNumber { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ICertificateInfo;
            return other != null
                && string.Equals(Issuer, other.Issuer, StringComparison.OrdinalIgnoreCase)
                && string.Equals(SerialNumber, other.SerialNumber, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (Issuer ?? string.Empty).ToUpperInvariant().GetHashCode() ^ (SerialNumber ?? string.Empty).ToUpperInvariant().GetHashCode();
        }
    }

    /// <summary>Wraps an <see cref="X509Certificate2"/> and exposes its descriptive properties.</summary>
    public class Certificate : ICertificate
    {
        public Certificate(X509Certificate2 certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");
            InnerCertificate = certificate;
        }

        public X509Certificate2 InnerCertificate { get; private set; }

        public string Subject { get { return InnerCertificate.Subject; } }
        public string SubjectCN { get { return InnerCertificate.GetNameInfo(X509NameType.SimpleName, false); } }
        public string Issuer { get { return InnerCertificate.Issuer; } }
        public string IssuerCN { get { return InnerCertificate.GetNameInfo(X509NameType.SimpleName, true); } }
        public string FriendlyName { get { return InnerCertificate.FriendlyName; } }
        public DateTime NotAfter { get { return InnerCertificate.NotAfter; } }
        public DateTime NotBefore { get { return InnerCertificate.NotBefore; } }
        public bool HasPrivateKey { get { return InnerCertificate.HasPrivateKey; } }
        public string SerialNumber { get { return InnerCertificate.SerialNumber; } }
        public string Thumbprint { get { return InnerCertificate.Thumbprint; } }

        /// <summary>The key usage flags, or null when the certificate has no key usage extension.</summary>
        public string KeyUsage
        {
            get
            {
                var ext = InnerCertificate.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault();
                return ext == null ? null : ext.KeyUsages.ToString();
            }
        }

        /// <summary>The enhanced key usages joined by commas, or null when the extension is absent.</summary>
        public string EnhancedKeyUsage
        {
            get
            {
                var ext = InnerCertificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().FirstOrDefault();
                return ext == null ? null : string.Join(", ", ext.EnhancedKeyUsages.Cast<System.Security.Cryptography.Oid>().Select(O => O.FriendlyName ?? O.Value));
            }
        }

        public override bool Equals(object obj)
        {
            var info = obj as ICertificateInfo;
            return info != null
                && string.Equals(Issuer, info.Issuer, StringComparison.OrdinalIgnoreCase)
                && string.Equals(SerialNumber, info.SerialNumber, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Issuer.ToUpperInvariant().GetHashCode() ^ SerialNumber.ToUpperInvariant().GetHashCode();
        }
    }

    /// <summary>A list of certificates.</summary>
    public class CertificateCollection : List<Certificate>
    {
    }
}
