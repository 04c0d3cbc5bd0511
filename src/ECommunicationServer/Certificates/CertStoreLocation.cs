/*
 * Certificate store locations numbered from 1, so zero matches none of them.
 */
namespace ECommunicationServer.Certificates
{
  public enum CertStoreLocation
  {
    CurrentUser = 1,
    LocalMachine = 2,
    CurrentService = 3,
  }
}
