/*
 * Opens a ServiceHost around one ProcessManagerService instance, taking the binding and address
 * from the first endpoint listed for that service in this assembly's own .config. Open and Close
 * pair through the two fields: both are null until a host has opened, and Close turns them back to
 * null. Dispose is the same as Close.
 */
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.WcfKit;

namespace Service.ProcessManager
{
    /// <summary>
    /// Hosts one ProcessManagerService at the endpoint of this assembly's own .config.
    /// </summary>
    public class ProcessManagerServiceHost : IServiceHost
    {
        private ServiceHost _host;
        private ProcessManagerService _service;

        public void Open()
        {
            // A second Open while a host is open does nothing, so no second endpoint is added.
            if (_host != null)
                return;

            var configuration = ConfigurationManager.OpenExeConfiguration(typeof(ProcessManagerServiceHost).Assembly.Location);
            var endpoint = ServiceModelSectionGroup.GetSectionGroup(configuration).Services.Services
                .Cast<ServiceElement>().First(s => s.Name == typeof(ProcessManagerService).FullName)
                .Endpoints.Cast<ServiceEndpointElement>().First();

            var service = new ProcessManagerService();
            var host = new ServiceHost(service);
            var serviceEndpoint = host.AddServiceEndpoint(typeof(IProcessManagerService),
                ConfiguredEndpoint.CreateBinding(configuration, endpoint.Binding, endpoint.BindingConfiguration), endpoint.Address);
            OperationKnownTypesBehavior.Apply(serviceEndpoint);
            try
            {
                host.Open();
            }
            catch
            {
                // A host that failed to open is aborted and the fields stay null, so a later Open
                // can try again.
                host.Abort();
                throw;
            }
            _service = service;
            _host = host;
        }

        public void Close()
        {
            if (_host == null)
                return;
            // The host is closed first; then the service ends its attached child processes.
            CommunicationObjectHelper.TryDispose(_host);
            _service.Dispose();
            _host = null;
            _service = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
