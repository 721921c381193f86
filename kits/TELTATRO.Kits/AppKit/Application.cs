using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The running program as the parts see it (Application.Shared): the services it offers to
    /// other programs (ServiceHosts) and the clients of services it uses (ServiceClients). The last
    /// one made is the shared one.
    /// </summary>
    public partial class Application
    {
        private IServiceHost _processManagerHost;

        public Application()
        {
            Shared = this;
        }

        public static Application Shared { get; private set; }

        public List<IServiceHost> ServiceHosts { get; } = new List<IServiceHost>();

        public List<IServiceClient> ServiceClients { get; } = new List<IServiceClient>();

        /// <summary>
        /// Opens the registered services; a program registers its hosts and clients here before
        /// calling the base.
        /// </summary>
        protected virtual void InitServices()
        {
            foreach (var serviceHost in ServiceHosts)
                serviceHost.Open();
        }

        /// <summary>
        /// Starts the program's services: opens the hosts, then connects and subscribes the
        /// clients.
        /// </summary>
        public virtual async Task StartAsync()
        {
            InitServices();
            foreach (var serviceClient in ServiceClients)
            {
                await serviceClient.ConnectAsync();
                await serviceClient.SubscribeAsync();
            }
        }

        /// <summary>
        /// Unsubscribes and closes the clients, then closes the hosts (which ends what they hold).
        /// </summary>
        public virtual async Task ShutdownAsync()
        {
            foreach (var serviceClient in ServiceClients)
            {
                try
                {
                    await serviceClient.UnsubscribeAsync();
                }
                catch (Exception)
                {
                    // The service may be gone already; the client is closed all the same.
                }
                (serviceClient as IDisposable)?.Dispose();
            }
            ServiceClients.Clear();

            foreach (var serviceHost in ServiceHosts)
                serviceHost.Close();
            ServiceHosts.Clear();
            _processManagerHost = null;
        }

        /// <summary>
        /// A connected, subscribed client of the process manager, for the caller to dispose. When
        /// no process manager runs on this machine, this program hosts one (as App.ProcessManager
        /// does) among its ServiceHosts; its attached child processes then end with this program's
        /// shutdown.
        /// </summary>
        public virtual async Task<IProcessManager> AcquireProcessManagerAsync()
        {
            if (_processManagerHost == null)
            {
                var serviceHost = ComponentLoader.TryLoadProcessManagerServiceHost();
                if (serviceHost != null)
                {
                    try
                    {
                        serviceHost.Open();
                        ServiceHosts.Add(serviceHost);
                        _processManagerHost = serviceHost;
                    }
                    catch (Exception)
                    {
                        // The address is taken: another program's process manager runs.
                        serviceHost.Dispose();
                    }
                }
            }

            var client = ComponentLoader.TryLoadProcessManager();
            if (!(client is IProcessManager processManager))
                throw new InvalidOperationException("The process manager client could not be loaded.");
            try
            {
                await client.ConnectAsync();
                await client.SubscribeAsync();
            }
            catch (Exception)
            {
                processManager.Dispose();
                throw;
            }
            return processManager;
        }
    }
}
