/*
 * Forwards each command to a remote object over TCP. Initialize keeps the address and makes sure
 * one client TCP channel exists for the whole process. Execute then gets a proxy for that address
 * and makes the call, reporting socket and remoting failures as a server-not-found user error.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using ECommunicationServer.Properties;
using VALVIVEX.Tools.Exceptions;

namespace ECommunicationServer.Portal.Client
{
  /// <summary>
  /// Calls the <see cref="IServer"/> published by .NET remoting at a .rem address.
  /// </summary>
  internal class RemotingProxy : IProxy
  {
    private const string ChannelName = "RemotingProxy";
    private static readonly object _lock = new object();
    private string _url;

    public void Initialize(string url, ICredentials credentials, Dictionary<string, string> properties)
    {
      if (string.IsNullOrEmpty(url))
        throw new ArgumentNullException("url");

      _url = url;
      // The channel is registered once per process under a fixed name. The static lock keeps two
      // proxies initializing at the same time from both registering it, which would fail on the
      // duplicate name.
      lock (_lock)
      {
        if (ChannelServices.GetChannel(ChannelName) == null)
          ChannelServices.RegisterChannel(new TcpClientChannel(ChannelName, null), false);
      }
    }

    public CallResult Execute(IRemoteExecutable target, CallContext context)
    {
      // GetObject only builds a proxy and does not contact the server, so an unreachable address
      // first fails inside the call below.
      var server = (IServer)Activator.GetObject(typeof(IServer), _url);
      try
      {
        return server.Execute(target, context);
      }
      catch (SocketException e)
      {
        throw new UserException(string.Format(Resources.SERVER_0_NOT_FOUND, _url), e);
      }
      catch (RemotingException e)
      {
        throw new UserException(string.Format(Resources.SERVER_0_NOT_FOUND, _url), e);
      }
    }
  }
}
