/*
 * WCF service that turns request bytes into a CallRequest, runs its executable object through
 * ServerContext under the caller's identity, and returns the serialized result. All three
 * interface Execute methods share this one implementation.
 */
using System;
using System.ServiceModel;
using ECommunicationServer.Portal;

namespace ECommunicationServer.Portal.Hosts
{
  /// <summary>
  /// PerCall gives every request a fresh instance, so no state carries over between calls.
  /// </summary>
  [ServiceBehavior(Namespace = "http://cz.valvivex.example/eKontrol/ValvivexServerHost/service",
   InstanceContextMode = InstanceContextMode.PerCall)]
  public class ValvivexServerHost : IValvivexServerHost, ICgmServerHost, IWcfBfHost
  {
    [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
    Byte[] IValvivexServerHost.Execute(Byte[] request)
    {
      // Passing true tolerates build and revision differences in this assembly's version when the
      // caller's types are resolved.
      var c = PortalHelper.BinaryDeserializeObject<CallRequest>(request, true);
      System.Security.Principal.IIdentity identity = null;

      // Prefers the Windows identity and falls back to the primary identity; identity stays null
      // when there is no security context.
      if (ServiceSecurityContext.Current!=null) {
        var winIdentity = ServiceSecurityContext.Current.WindowsIdentity;
        identity = (winIdentity ?? ServiceSecurityContext.Current.PrimaryIdentity);
      }
      var result = ServerContext.Execute(c.ExecutableObject, c.Context, identity);
      return PortalHelper.BinarySerializeObject(result);
    }

    Byte[] ICgmServerHost.Execute(Byte[] request)
    {
      return ((IValvivexServerHost)this).Execute(request);
    }

    Byte[] IWcfBfHost.Execute(Byte[] request)
    {
      return ((IValvivexServerHost)this).Execute(request);
    }
  }
}
