/*
 * Runs the server as a console process. Main opens every host from the app settings, prints each
 * address and then blocks on an event that is never set. ServerHosts.Open opens the three WCF
 * hosts and then the remoting channel, in that order, recording each address only after its host
 * is open. If any step throws, the hosts opened so far are aborted and the channel is unregistered
 * before the exception passes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using ECommunicationServer.Portal.Client;
using ECommunicationServer.Portal.Hosts;

namespace ECommunicationServerService
{
    /// <summary>
    /// The service program: opens every host of the e-communication server on the addresses from its
    /// config, prints them and runs until stopped.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var hosts = ServerHosts.Open(ConfigurationManager.AppSettings))
            {
                foreach (string address in hosts.Addresses)
                    Console.WriteLine("Listening on " + address);
                Console.Out.Flush();

                // Blocks the main thread for good. Nothing here signals the event, so Dispose is
                // only reached if the wait ends some other way.
                new ManualResetEvent(false).WaitOne();
            }
        }
    }

    /// <summary>
    /// The hosts of the server: SOAP (<see cref="IWcfHost"/>), the binary hosts of
    /// <see cref="IWcfBfHost"/> and <see cref="ICgmServerHost"/>, and the remoting host.
    /// </summary>
    public sealed class ServerHosts : IDisposable
    {
        private readonly List<ServiceHost> _hosts = new List<ServiceHost>();
        private IChannel _channel;

        private ServerHosts()
        {
            Addresses = new List<string>();
        }

        public List<string> Addresses { get; private set; }

        public static ServerHosts Open(NameValueCollection settings)
        {
            var hosts = new ServerHosts();
            try
            {
                hosts.OpenWcf(typeof(WcfHost), typeof(IWcfHost), new BasicHttpBinding(), settings["WcfHostUrl"]);
                // Both binary contracts are served by the same service type on separate addresses.
                // They use the size-unlimited binding that the clients also use.
                hosts.OpenWcf(typeof(ValvivexServerHost), typeof(IWcfBfHost), WcfBinaryCall.CreateBinding(), settings["WcfBfHostUrl"]);
                hosts.OpenWcf(typeof(ValvivexServerHost), typeof(ICgmServerHost), WcfBinaryCall.CreateBinding(), settings["CgmServerHostUrl"]);
                hosts.OpenRemoting(settings["RemotingHostUrl"]);
            }
            catch
            {
                hosts.Dispose();
                throw;
            }
            return hosts;
        }

        private void OpenWcf(Type serviceType, Type contract, BasicHttpBinding binding, string url)
        {
            var host = new ServiceHost(serviceType);
            var endpoint = host.AddServiceEndpoint(contract, binding, url);
            // Mono does not take contract behaviors from the contract's attributes.
            foreach (IContractBehavior behavior in contract.GetCustomAttributes(typeof(IContractBehavior), true))
            {
                // A behavior is skipped when one of the same type is already present, so on
                // runtimes that do read the attributes it is not added twice.
                if (!endpoint.Contract.Behaviors.Contains(behavior.GetType()))
                    endpoint.Contract.Behaviors.Add(behavior);
            }
            var debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
            if (debug == null)
                host.Description.Behaviors.Add(debug = new ServiceDebugBehavior());
            // Exception detail in faults is what lets WcfBinaryCall.Translate find the server's
            // exception types in a FaultException<ExceptionDetail>.
            debug.IncludeExceptionDetailInFaults = true;
            host.Open();
            _hosts.Add(host);
            Addresses.Add(url);
        }

        private void OpenRemoting(string url)
        {
            var uri = new Uri(url);
            var properties = new Hashtable { { "name", "ECommunicationServerHost" }, { "port", uri.Port }, { "bindTo", uri.Host } };
            // The Full type filter level lets the binary formatter deserialize the command objects
            // that callers send.
            _channel = new TcpServerChannel(properties, new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(_channel, false);
            // Singleton mode shares one RemotingHost across all calls. Its
            // InitializeLifetimeService returns null, so the object never expires.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingHost), uri.AbsolutePath.TrimStart('/'), WellKnownObjectMode.Singleton);
            Addresses.Add(url);
        }

        public void Dispose()
        {
            foreach (var host in _hosts)
                host.Abort();
            _hosts.Clear();
            // StopListening frees the port, and unregistering frees the channel name, so a later
            // Open in the same process can register again.
            if (_channel != null)
            {
                ((TcpServerChannel)_channel).StopListening(null);
                ChannelServices.UnregisterChannel(_channel);
                _channel = null;
            }
        }
    }
}
