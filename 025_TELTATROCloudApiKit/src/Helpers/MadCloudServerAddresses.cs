/*
 * Builds the list of cloud server endpoints a client can choose from and keeps the chosen one in
 * the shared Registry. The constructor fills the list from a built-in table. Outside debug and
 * Madbuild modes only the production entry is offered; otherwise every built-in entry is offered,
 * followed by each complete custom entry found under the CustomServers registry folder. The
 * selection is never cached: each read of SelectedServer looks up the name stored under the
 * SelectedServer key. SelectedServerSubdomain wraps that lookup in a new subdomain model.
 */
using System.Collections.Generic;
using System.Linq;
using TELTATRO.CloudApiKit.Models;
using TELTATRO.CoreKit;

namespace TELTATRO.CloudApiKit.Helpers
{
    public class MadCloudServerAddresses
    {
        /// <summary>
        /// Has a private setter and is filled once, by InitializeServerList during construction.
        /// </summary>
        public List<MadCloudServerModel> Servers { get; private set; }
        public MadCloudServerModel SelectedServer
        {
            get
            {
                // The stored name is read from the registry on each access rather than held in a
                // field.
                var serverName = Registry.Shared.GetAttributeString(MadCloudConstants.CentralSelectedServer);
                // If the stored name is missing or matches no entry, this falls back to the first
                // entry. In both list modes that is production, because it is added first.
                return Servers.FirstOrDefault(p => p.Name == serverName)
                       //Use production as default if it doesn't exist
                       ?? Servers.FirstOrDefault();
            }
            // Only the Name is persisted; the getter later resolves that name against Servers.
            set { Registry.Shared.Set(MadCloudConstants.CentralSelectedServer, value.Name); }
        }
        public MadCloudServerSubdomainModel SelectedServerSubdomain
        {
            // A new model is built from the current selection on each read, so it follows later
            // changes to SelectedServer.
            get{ return new MadCloudServerSubdomainModel(SelectedServer); }
        }

        /// <summary>
        /// Used both to name the production entry in the table and to find that entry again for
        /// public builds.
        /// </summary>
        private const string productionName = "Production";

        /// <summary>
        /// Built-in server table. Each PortalSubdomainTemplate is a format string with one {0}
        /// slot, and production is first, which the fallback in SelectedServer relies on.
        /// </summary>
        private readonly List<MadCloudServerModel> servers = new List<MadCloudServerModel>
        {
            #region default entries

            new MadCloudServerModel
            {
                Name = productionName,
                Login = "https://cloudportal.example/",
                PortalSubdomainTemplate = "https://{0}.cloudportal.example/",
            },
            new MadCloudServerModel
            {
                Name = "Stage",
                Login = "https://cloudportal-stage.example/",
                PortalSubdomainTemplate = "https://{0}.cloudportal-stage.example/",
            },
            
            #region QA

            new MadCloudServerModel { Name = "QA", Login = "https://qa.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.qa.cloudlab.example/client/" },
            new MadCloudServerModel { Name = "QA2", Login = "https://qa2.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.qa2.cloudlab.example/client/" },
            new MadCloudServerModel { Name = "QA3", Login = "https://qa3.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.qa3.cloudlab.example/client/" },
            new MadCloudServerModel { Name = "QA4", Login = "https://qa4.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.qa4.cloudlab.example/client/" },
            new MadCloudServerModel { Name = "QA5", Login = "https://qa5.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.qa5.cloudlab.example/client/" },
            new MadCloudServerModel { Name = "QA6", Login = "https://qa6.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.qa6.cloudlab.example/client/" },
            new MadCloudServerModel { Name = "QA7", Login = "https://qa7.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.qa7.cloudlab.example/client/" },
            
            #endregion // QA
            
            new MadCloudServerModel { Name = "Dev", Login = "https://dev.cloudlab.example/login/", PortalSubdomainTemplate = "https://{0}.dev.cloudlab.example/client/" },
            
            new MadCloudServerModel { Name = "Local (https)", Login = "https://localtest.me:4205/", PortalSubdomainTemplate = "https://{0}.localtest.me:4200/" },
            new MadCloudServerModel { Name = "Local (http)", Login = "http://localtest.me:4205/", PortalSubdomainTemplate = "http://{0}.localtest.me:4200/" },
            #endregion
        };

        /// <summary>
        /// The mode flags in GlobalVariables are read only here, so the list is fixed for the life
        /// of the instance.
        /// </summary>
        public MadCloudServerAddresses()
        {
            InitializeServerList();
        }

        private void InitializeServerList()
        {
            Servers = new List<MadCloudServerModel>();

            //only show production for the general public
            if (!GlobalVariables.DebugMode && !GlobalVariables.IsMadbuild)
            {
                // First throws if no entry has this name; the table above contains it.
                var productionServer = servers.First(s => s.Name == productionName);
                Servers.Add(productionServer);
            }
            else
            {
                // Built-in entries go in first, in table order, and custom ones follow. A custom
                // server named like a built-in one is still added, but a name lookup finds the
                // built-in entry first.
                foreach (var serverAddress in servers) Servers.Add(serverAddress);
                LoadCustomServersFromRegistry();
            }
        }

        /// <summary>
        /// Each subfolder of CustomServers is one server named after the folder. The folder's Login
        /// and PortalSubdomainTemplate string values fill the entry.
        /// </summary>
        private void LoadCustomServersFromRegistry()
        {
            // The folder handle is disposed when the using block ends, after all custom entries
            // are read.
            using (var customServersFolder = new Registry(Registry.Shared, MadCloudConstants.CentralCustomServersFolder))
            {
                foreach (var customServer in customServersFolder.GetFolders())
                {
                    var login = customServersFolder.GetString(customServer + "/Login", null);
                    var portalSubdomainTemplate = customServersFolder.GetString(customServer + "/PortalSubdomainTemplate", null);
                    // A folder missing either value is skipped without error.
                    if (login != null && portalSubdomainTemplate != null)
                    {
                        Servers.Add(new MadCloudServerModel
                        {
                            Name = customServer,
                            Login = login,
                            PortalSubdomainTemplate = portalSubdomainTemplate
                        });
                    }
                }
            }
        }
    }
}
