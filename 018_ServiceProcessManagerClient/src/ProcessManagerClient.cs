/*
 * Wraps a duplex WCF client of the process manager service behind IProcessManager. Calls go
 * through the _client field, which CreateClient can replace at any time. Each replacement disposes
 * the old channel and builds a fresh callback sink. Callbacks reach subscribers by this path: the
 * service calls the sink, the sink raises Process_Changed, and OnProcessChanged re-raises it as
 * ProcessChanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WcfKit;
using Service.ProcessManager.Api;
using Service.ProcessManager.Client.PMService;

namespace Service.ProcessManager.Client
{
    public class ProcessManagerClient : IProcessManager, IServiceClient, IDisposable
    {
        /// <summary>
        /// Only CreateClient sets this; with an injected client it stays null, so ProcessChanged
        /// fires only once CreateClient has run.
        /// </summary>
        private ProcessManagerCallbackSink _callbackSink;
        private IProcessManagerService _client;

        //--------------------------------------------- constructor ------------
        public ProcessManagerClient(IProcessManagerService client)
        {
            _client = client;
        }

        public ProcessManagerClient()
        {
            _client = CreateClient();
        }

        public void Dispose()
        {
            DisposeClient();
        }

        //--------------------------------------------- methods ----------------
        public async Task ConnectAsync()
        {
            // The first lambda reads the _client field on each call, so after the second lambda
            // swaps in a new client the next attempt uses that new channel.
            await RetryHelper.InvokeAsync(() => _client.GetActiveProcessesAsync(), () => _client = CreateClient(), 10, 1000);
        }

        public async Task SubscribeAsync()
        {
            // Subscribe opens the session that Unsubscribe later ends, so it must be called before
            // UnsubscribeAsync.
            await RetryHelper.InvokeAsync(() => _client.SubscribeAsync(), () => _client = CreateClient(), 10, 1000);
        }

        public Task UnsubscribeAsync()
        {
            // The contract marks Unsubscribe as non-initiating and terminating: it needs an open
            // session and closes it.
            return _client.UnsubscribeAsync();
        }

        public Task<int> StartProcessAsync(IProcessRunInfo processInfo)
        {
            return _client.StartProcessAsync(processInfo);
        }

        public Task<int> StartProcessAsync(string command, string workingDirectory = null, string title = null, string url = null, bool hideWindow = false)
        {
            return StartProcessAsync(new ProcessRunInfo(command, workingDirectory, title, url, hideWindow));
        }

        public Task KillProcessAsync(int pid)
        {
            return _client.KillProcessAsync(pid);
        }

        public async Task<IProcessInfo[]> GetActiveProcessesAsync()
        {
            // Cast throws InvalidCastException if any returned element does not implement
            // IProcessInfo.
            return (await _client.GetActiveProcessesAsync()).Cast<IProcessInfo>().ToArray();
        }

        //--------------------------------------------- events -----------------
        public event EventHandler<ProcessChangedEventArgs> ProcessChanged;

        private void OnProcessChanged(object sender, ProcessChangedEventArgs e)
        {
            // Re-raised with this client as the sender, so subscribers never see the internal
            // sink.
            ProcessChanged?.Invoke(this, e);
        }

        // --------------------------------------------------------------------

        public IProcessRunInfo CreateProcessRunInfo()
        {
            return new ProcessRunInfo();
        }

        // --------------------------------------------------------------------

        private IProcessManagerService CreateClient()
        {
            // The old channel is disposed first, so calls still in flight on it can fail.
            DisposeClient();

            if (_callbackSink != null)
            {
                // Unhooking the old sink stops it from raising ProcessChanged again after the
                // client is replaced.
                _callbackSink.Process_Changed -= OnProcessChanged;
            }

            _callbackSink = new ProcessManagerCallbackSink();

            _callbackSink.Process_Changed += OnProcessChanged;

            var ctx = new System.ServiceModel.InstanceContext(_callbackSink);

            // The endpoint is looked up by this configuration name; the InstanceContext routes
            // callbacks to the new sink.
            return ServiceClientFactory.CreateDuplexServiceClient<IProcessManagerService>("NetNamedPipeBinding_IProcessManagerService", ctx);
        }

        private void DisposeClient()
        {
            // The as cast gives null for a client that is not an ICommunicationObject, such as an
            // injected test double.
            CommunicationObjectHelper.TryDispose(_client as System.ServiceModel.ICommunicationObject);
        }
    }
}
