/*
 * Holds a serializable snapshot of a certificate's identifying properties, together with static
 * helpers that read Windows certificate stores. The store helpers open the current user, local
 * machine or current service store read-only and wrap every certificate. They then filter the
 * certificates by validity period, private key and client authentication usage, or search them by
 * issuer and serial number. A descriptor equals anything carrying the same issuer and serial
 * number, compared case-insensitively, while Union merges lists by thumbprint.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using CGM.Tools.Certificates;
using System.ComponentModel;

namespace ECommunicationServer.Certificates
{
	[Serializable()]
	public class CertificateDescriptor : ICertificate, ICertificateInfo
	{
		#region Lifecycle

		/// <summary>
		/// Leaves all properties at their defaults. Every property has a private setter, and within
		/// this class only FillFrom assigns them.
		/// </summary>
		public CertificateDescriptor()
		{
		}

		public CertificateDescriptor(Certificate certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			this.FillFrom(certificate);
		}

		/// <summary>
		/// Wraps the raw certificate in Certificate so that both constructors share FillFrom.
		/// </summary>
		public CertificateDescriptor(X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");

			this.FillFrom(new Certificate(certificate));
		}

		private void FillFrom(Certificate certificate)
		{
			this.Subject = certificate.Subject;
			this.SubjectCN = certificate.SubjectCN;
			this.Issuer = certificate.Issuer;
			this.IssuerCN = certificate.IssuerCN;
			this.KeyUsage = certificate.KeyUsage;
			this.EnhancedKeyUsage = certificate.EnhancedKeyUsage;
			this.FriendlyName = certificate.FriendlyName;
			this.NotAfter = certificate.NotAfter;
			this.NotBefore = certificate.NotBefore;
			this.HasPrivateKey = certificate.HasPrivateKey;
			this.SerialNumber = certificate.SerialNumber;
			this.Thumbprint = certificate.Thumbprint;
			// The usage check reads the inner X509Certificate2 extensions once here, instead of on
			// each read of the property.
			this.UsableForClientAuthentication = IsUsableForClientAuthentication(certificate.InnerCertificate);
		}

		#endregion

		public string Subject { get; private set; }

		public string SubjectCN { get; private set; }

		public string Issuer { get; private set; }

		public string IssuerCN { get; private set; }

		public string KeyUsage { get; private set; }

		public string EnhancedKeyUsage { get; private set; }

		public string FriendlyName { get; private set; }

		public DateTime NotAfter { get; private set; }

		public DateTime NotBefore { get; private set; }

		public bool HasPrivateKey { get; private set; }

		public string SerialNumber { get; private set; }

		public string Thumbprint { get; private set; }

		public bool UsableForClientAuthentication { get; private set; }

		/// <summary>
		/// Counts a certificate as expired both before NotBefore and after NotAfter, which matches
		/// IsCertExpired used for store filtering.
		/// </summary>
		public bool IsExpired
		{
			get
			{
				return this.NotBefore > DateTime.Now ||
					this.NotAfter < DateTime.Now;
			}
		}

		#region Overrides

		/// <summary>
		/// Checks ICertificateInfo first, then ICertificate, then X509Certificate; for a raw
		/// X509Certificate the serial number comes from GetSerialNumberString. Any other object,
		/// including null, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			ICertificateInfo a = obj as ICertificateInfo;
			if (a != null)
				return
					this.Issuer.Equals(a.Issuer, StringComparison.CurrentCultureIgnoreCase) &&
					this.SerialNumber.Equals(a.SerialNumber, StringComparison.CurrentCultureIgnoreCase);

			ICertificate b = obj as ICertificate;
			if (b != null)
				return (
					this.Issuer.Equals(b.Issuer, StringComparison.CurrentCultureIgnoreCase) &&
					this.SerialNumber.Equals(b.SerialNumber, StringComparison.CurrentCultureIgnoreCase));

			X509Certificate c = obj as X509Certificate;
			if (c != null)
				return (
					this.Issuer.Equals(c.Issuer, StringComparison.CurrentCultureIgnoreCase) &&
					this.SerialNumber.Equals(c.GetSerialNumberString(), StringComparison.CurrentCultureIgnoreCase));

			return false;
		}

		/// <summary>
		/// A null issuer or serial number hashes as an empty string, so a default-constructed
		/// descriptor can still be hashed.
		/// </summary>
		public override int GetHashCode()
		{
			return (this.Issuer ?? string.Empty).GetHashCode() ^
				(this.SerialNumber ?? string.Empty).GetHashCode();
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Applies the filters in the order expiry, private key, client authentication, and returns
		/// a certificate only if it passes every enabled filter. Expiry here also covers
		/// certificates that are not yet valid.
		/// </summary>
		internal static CertificateDescriptor[] LoadAllFromStore(CertStoreLocation storeLocation,
			bool includeExpired, bool includeWithoutPrivKey, bool onlyForClientAuthentication)
		{
			CertificateCollection col = LoadCertificatesFromStore(storeLocation);
			List<CertificateDescriptor> returnedItems = new List<CertificateDescriptor>();
			foreach (Certificate cert in col)
			{
				if (!includeExpired)
					if (IsCertExpired(cert))
						continue;

				if (!includeWithoutPrivKey)
					if (!cert.HasPrivateKey)
						continue;

				if (onlyForClientAuthentication)
					if (!IsUsableForClientAuthentication(cert.InnerCertificate))
						continue;

				returnedItems.Add(new CertificateDescriptor(cert));
			}

			return returnedItems.ToArray();
		}

		/// <summary>
		/// Returns a descriptor of the first store certificate that Certificate.Equals matches to
		/// the issuer and serial number, or null when none matches.
		/// </summary>
		internal static CertificateDescriptor LoadFromStore(CertStoreLocation storeLocation, string issuer, string serialNumber)
		{
			if (string.IsNullOrEmpty(issuer))
				throw new ArgumentNullException("issuer");

			if (string.IsNullOrEmpty(serialNumber))
				throw new ArgumentNullException("serialNumber");

			CertificateInfo ci = new CertificateInfo(issuer, serialNumber);
			foreach (Certificate cert in LoadCertificatesFromStore(storeLocation))
			{
				if (cert.Equals(ci))
					return new CertificateDescriptor(cert);
			}

			return null;
		}

		/// <summary>
		/// Runs the same search as LoadFromStore but returns the underlying X509Certificate2
		/// instead of a descriptor.
		/// </summary>
		internal static X509Certificate2 FindCertificateInStore(CertStoreLocation storeLocation, ICertificateInfo ci)
		{
			if (ci == null)
				throw new ArgumentNullException("ci");

			foreach (Certificate cert in LoadCertificatesFromStore(storeLocation))
			{
				if (cert.Equals(ci))
					return cert.InnerCertificate;
			}

			return null;
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Copies every certificate into a new collection, and the finally block closes the store
		/// even when enumeration throws. A null store from OpenStore yields an empty collection.
		/// </summary>
		private static CertificateCollection LoadCertificatesFromStore(CertStoreLocation storeLocation)
		{
			CertificateCollection returnedItems = new CertificateCollection();
			X509Store store = null;
			try
			{
				store = OpenStore(storeLocation);
				if (store != null)
				{
					X509Certificate2Enumerator en = store.Certificates.GetEnumerator();
					while (en.MoveNext())
					{
						X509Certificate2 cert = en.Current;
						returnedItems.Add(new Certificate(cert));
					}
				}
			}
			finally
			{
				if (store != null)
					store.Close();
			}

			return returnedItems;
		}

		private static X509Store OpenStore(CertStoreLocation storeLocation)
		{
			X509Store returnedItem = null;

			switch (storeLocation)
			{
				case CertStoreLocation.CurrentUser:
					// The constructor that takes only a location targets the personal (My) store.
					returnedItem = new X509Store(StoreLocation.CurrentUser);
					returnedItem.Open(OpenFlags.ReadOnly);
					break;

				case CertStoreLocation.LocalMachine:
					returnedItem = new X509Store(StoreLocation.LocalMachine);
					returnedItem.Open(OpenFlags.ReadOnly);
					break;

				case CertStoreLocation.CurrentService:
					// With no current service name, nothing is opened and the method returns null.
					string currSrv = ServerContext.GetCurrentServiceName();
					if (!string.IsNullOrWhiteSpace(currSrv))
					{
						IntPtr h = IntPtr.Zero;
						try
						{
							// Opens the current service's My store through the native API,
							// read-only and only if the store already exists.
							h = NativeMethods.CertOpenStore(
								NativeMethods.CERT_STORE_PROV_SYSTEM,
								0,
								IntPtr.Zero,
								NativeMethods.CERT_SYSTEM_STORE_SERVICES | NativeMethods.CERT_STORE_READONLY_FLAG | NativeMethods.CERT_STORE_OPEN_EXISTING_FLAG,
								currSrv + "\\My");

							// A zero handle means the open failed, and the last Win32 error
							// becomes the exception's code.
							if (h == IntPtr.Zero)
								throw new System.Security.Cryptography.CryptographicException(
									System.Runtime.InteropServices.Marshal.GetLastWin32Error());

							returnedItem = new X509Store(h);
						}
						finally
						{
							// This method's native handle is released here in every case, after
							// X509Store has been built from it.
							if (h != IntPtr.Zero)
								NativeMethods.CertCloseStore(h, 0);
						}
					}
					break;

				default:
					throw new InvalidEnumArgumentException("storeLocation",
						(int)storeLocation, typeof(CertStoreLocation));
			}

			return returnedItem;
		}

		private static bool IsCertExpired(Certificate cert)
		{
			DateTime now = DateTime.Now;
			return now > cert.NotAfter || now < cert.NotBefore;
		}

		/// <summary>
		/// When an extension is absent it does not reject. Key usage must include DigitalSignature,
		/// KeyEncipherment or KeyAgreement, and if enhanced key usage is present it must list client
		/// authentication.
		/// </summary>
		private static bool IsUsableForClientAuthentication(X509Certificate2 cert)
		{
			X509KeyUsageExtension keyUsage = (X509KeyUsageExtension)cert.Extensions["2.5.29.15"];
			if (keyUsage != null)
			{
				// Rejects only when none of the three flags is set, so a certificate with just
				// KeyAgreement passes.
				if (
					(keyUsage.KeyUsages & X509KeyUsageFlags.DigitalSignature) == 0 &&
					(keyUsage.KeyUsages & X509KeyUsageFlags.KeyEncipherment) == 0 &&
					(keyUsage.KeyUsages & X509KeyUsageFlags.KeyAgreement) == 0
					)
					return false;
			}

			X509EnhancedKeyUsageExtension extKeyUsage = (X509EnhancedKeyUsageExtension)cert.Extensions["2.5.29.37"];
			if (extKeyUsage != null)
			{
				// Looks up the client authentication purpose by its OID among the listed usages;
				// the lookup yields null when that purpose is absent.
				if (extKeyUsage.EnhancedKeyUsages["1.3.6.1.5.5.7.3.2"] == null)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Merges two lists by thumbprint, compared case-insensitively, and both arrays must be
		/// non-null. The first occurrence keeps its position, and a later duplicate replaces it
		/// only when the later one has a private key and the kept one does not. Duplicates inside
		/// descA are merged too. For example, A without a key, then B, then A with a key gives A
		/// with a key followed by B.
		/// </summary>
		internal static CertificateDescriptor[] Union(CertificateDescriptor[] descA, CertificateDescriptor[] descB)
		{
			List<CertificateDescriptor> union = new List<CertificateDescriptor>(descA.Length + descB.Length);
			foreach (CertificateDescriptor desc in descA)
			{
				int i = union.FindIndex(C => string.Equals(C.Thumbprint, desc.Thumbprint, StringComparison.OrdinalIgnoreCase));
				if (i < 0)
				{
					union.Add(desc);
				}
				else
				{
					if (desc.HasPrivateKey && !union[i].HasPrivateKey)
					{
						union[i] = desc;
					}
				}
			}

			// Merges descB by the same rule, so on a shared thumbprint descA's entry wins unless
			// only descB's entry has a private key.
			foreach (CertificateDescriptor desc in descB)
			{
				int i = union.FindIndex(C => string.Equals(C.Thumbprint, desc.Thumbprint, StringComparison.OrdinalIgnoreCase));
				if (i < 0)
				{
					union.Add(desc);
				}
				else
				{
					if (desc.HasPrivateKey && !union[i].HasPrivateKey)
					{
						union[i] = desc;
					}
				}
			}

			return union.ToArray();
		}

		#endregion
	}
}
