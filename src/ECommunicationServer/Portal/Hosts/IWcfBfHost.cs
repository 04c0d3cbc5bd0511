/*
 * WCF contract with the same byte-in, byte-out Execute shape, published under its own contract
 * namespace.
 */
using System.ServiceModel;

namespace ECommunicationServer.Portal.Hosts
{
  [ServiceContract(Namespace = "http://cz.vendor.example/eKontrol/WcfBfHost/contract")]
  public interface IWcfBfHost
  {
    [OperationContract]
    byte[] Execute(byte[] request);
  }
}
