/*
 * Sends commands through WCF as bytes. The proxy only keeps the address and passes the call to
 * WcfBinaryCall, which wraps target and context in a CallRequest, serializes it, calls the host
 * operation and deserializes the CallResult. ValvivexServerProxy reuses the same binding and
 * exception translation for its auth client.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Security;
using ECommunicationServer.Auth;
using ECommunicationServer.Portal.Hosts;
using ECommunicationServer.Properties;
using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Portal.Client
{
  /// <summary>
  /// Sends the command to the WCF host of <see cref="IWcfBfHost"/>, binary serialized.
  /// </summary>
  internal class WcfBfProxy : IProxy
  {
    private string _url;

    public void Initialize(string url, ICredentials credentials, Dictionary<string, string> properties)
    {
      if (string.IsNullOrEmpty(url))
        throw new ArgumentNullException("url");

      _url = url;
    }

    public CallResult Execute(IRemoteExecutable target, CallContext context)
    {
      return WcfBinaryCall.Execute<IWcfBfHost>(_url, target, context, (H, R) => H.Execute(R), Resources.SERVER_0_NOT_FOUND);
    }
  }

  /// <summary>
  /// One binary serialized call through a WCF contract whose operation takes and returns bytes, with
  /// the transport failures mapped onto the exceptions of this library.
  /// </summary>
  internal static class WcfBinaryCall
  {
    internal static BasicHttpBinding CreateBinding()
    {
      // The message, buffer and array limits are raised to int.MaxValue so that large serialized
      // requests and results are not refused by the small BasicHttpBinding defaults.
      var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
      binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
      return binding;
    }

    internal static CallResult Execute<THost>(string url, IRemoteExecutable target, CallContext context, Func<THost, byte[], byte[]> call, string notFoundMessage)
    {
      byte[] request = PortalHelper.BinarySerializeObject(new CallRequest { ExecutableObject = target, Context = context });
      byte[] response;
      var factory = new ChannelFactory<THost>(CreateBinding(), new EndpointAddress(url));
      try
      {
        // Each call gets a new factory and channel. The factory is closed on success, or aborted
        // on any exception before that exception is translated.
        response = call(factory.CreateChannel(), request);
        factory.Close();
      }
      catch (Exception e)
      {
        factory.Abort();
        throw Translate(e, url, notFoundMessage);
      }

      try
      {
        // A result this side cannot deserialize is reported as a server library version mismatch
        // rather than as a general error.
        return PortalHelper.BinaryDeserializeObject<CallResult>(response, true);
      }
      catch (SerializationException e)
      {
        throw new InvalidServerLibraryVersionException(e);
      }
    }

    internal static Exception Translate(Exception e, string url, string notFoundMessage)
    {
      // Fault details are tested in order: unauthorized access first, then authentication, then
      // serialization. A detail matching none of them becomes an internal gateway error carrying
      // the composed message.
      var fault = e as FaultException<ExceptionDetail>;
      if (fault != null)
      {
        var detail = fault.Detail;
        string message = PortalHelper.ComposeExceptionMessage(detail);
        if (PortalHelper.ContainsException<UserUnauthorizedAccessException>(detail))
          return new UserUnauthorizedAccessException(detail.Message);
        if (PortalHelper.ContainsException<UserAuthenticationException>(detail))
          return new UserAuthenticationException(detail.Message);
        if (PortalHelper.ContainsException<SerializationException>(detail))
          return new InvalidServerLibraryVersionException(message);
        return new UserException(Resources.INTERNAL_GATEWAY_SERVER_ERROR + Environment.NewLine + message, e);
      }
      // These types derive from CommunicationException, as do the two security exceptions below,
      // so they must be tested before the general CommunicationException case. Any other exception
      // comes back unchanged.
      if (e is EndpointNotFoundException || e is ServerTooBusyException)
        return new UserException(string.Format(notFoundMessage, url), e);
      if (e is TimeoutException)
        return new GatewayTimeoutException(e);
      if (e is SecurityNegotiationException || e is MessageSecurityException)
        return new UserAuthenticationException(Resources.UNAUTHENTICATED_TO_GATEWAY, e);
      if (e is CommunicationException)
        return new UserException(Resources.COMMUNICATION_BROKEN, e);
      return e;
    }
  }
}
