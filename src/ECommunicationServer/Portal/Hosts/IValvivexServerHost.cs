/*
 * Contract for a host whose single operation maps request bytes to response bytes.
 */
using System;
using ECommunicationServer.Portal;

namespace ECommunicationServer.Portal.Hosts
{
  public interface IValvivexServerHost 
  {
    Byte[] Execute(Byte[] request);
  }
}
