/*
 * WCF contract with a single operation that takes and returns raw byte arrays and leaves the
 * payload format to both ends.
 */
using System.ServiceModel;

namespace ECommunicationServer.Portal.Hosts
{
  [ServiceContract(Namespace = "http://cz.vendor.example/eKontrol/ServerHost/contract")]
  public interface ICgmServerHost
  {
    [OperationContract]
    byte[] Execute(byte[] request);
  }
}
