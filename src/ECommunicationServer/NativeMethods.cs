/*
 * Declares the crypt32 entry points and flag constants used to open and close a system certificate
 * store. CertOpenStore returns a handle that is released with CertCloseStore.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunicationServer
{
  internal static class NativeMethods
  {
    public const int CERT_STORE_PROV_SYSTEM_A = 9;
    public const int CERT_STORE_PROV_SYSTEM_W = 10;
    /// <summary>
    /// Uses the wide-character provider, which matches CharSet.Auto marshalling pvPara as Unicode
    /// on Windows NT-based systems.
    /// </summary>
    public const int CERT_STORE_PROV_SYSTEM = CERT_STORE_PROV_SYSTEM_W;
    public const int CERT_STORE_READONLY_FLAG = 0x00008000;
    public const int CERT_STORE_OPEN_EXISTING_FLAG = 0x00004000;

    private const int CERT_SYSTEM_STORE_LOCATION_SHIFT = 16;
    private const int CERT_SYSTEM_STORE_CURRENT_SERVICE_ID = 4;
    /// <summary>
    /// The store location ID sits in the high word: 4 &lt;&lt; 16 gives 0x40000, and the services
    /// value below gives 5 &lt;&lt; 16 = 0x50000.
    /// </summary>
    public const int CERT_SYSTEM_STORE_CURRENT_SERVICE = CERT_SYSTEM_STORE_CURRENT_SERVICE_ID << CERT_SYSTEM_STORE_LOCATION_SHIFT;
    private const int CERT_SYSTEM_STORE_SERVICES_ID = 5;
    public const int CERT_SYSTEM_STORE_SERVICES = CERT_SYSTEM_STORE_SERVICES_ID << CERT_SYSTEM_STORE_LOCATION_SHIFT;

    /// <summary>
    /// SetLastError lets Marshal.GetLastWin32Error report why an open failed, and a failed open
    /// returns IntPtr.Zero.
    /// </summary>
    [DllImport("crypt32.dll", EntryPoint = "CertOpenStore", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern IntPtr CertOpenStore(int storeProvider, int encodingType, IntPtr hcryptProv, int flags, string pvPara);

    [DllImport("crypt32.dll", EntryPoint = "CertCloseStore", SetLastError = true)]
    public static extern bool CertCloseStore(IntPtr hCertStore, int dwFlags);
  }
}
