using System;
using System.Linq;
using System.Threading.Tasks;
using TELTATRO.CloudApiKit.Helpers;
using TELTATRO.CoreKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The cloud kit (025): the servers this build may sign in to and the choice kept in the
    /// registry, as the cloud pane's server list shows and sets them.
    /// </summary>
    public partial class Program
    {
        private void AddCloudCommands()
        {
            _commands.Add(new Command("cloud-server", "cloud-server [<name>]",
                S.Get(1550, "Lists the cloud servers this build offers and the stored choice; with a name, stores that server as the choice."), (args, ct) => Task.FromResult(CloudServer(args))));
        }

        private int CloudServer(string[] args)
        {
            var addresses = new MadCloudServerAddresses();
            if (args.Length > 0)
            {
                var server = addresses.Servers.FirstOrDefault(s => string.Equals(s.Name, args[0], StringComparison.OrdinalIgnoreCase));
                if (server == null)
                    throw new CommandException(string.Format(S.Get(1551, "This build offers no cloud server '{0}' (it offers: {1})."), args[0], string.Join(", ", addresses.Servers.Select(s => s.Name))));
                addresses.SelectedServer = server;
            }

            Console.WriteLine(S.Get(1552, "Servers:"));
            foreach (var server in addresses.Servers)
                Console.WriteLine("  {0,-16} {1,-40} {2}", server.Name, server.Login, server.PortalSubdomainTemplate);
            // The stored name as kept; the selection falls back to the first server when it names
            // none this build offers.
            string stored = Registry.Shared.GetAttributeString(MadCloudConstants.CentralSelectedServer);
            Console.WriteLine(string.Format(S.Get(1553, "Stored choice: {0}"), stored ?? S.Get(1554, "(none)")));
            Console.WriteLine(string.Format(S.Get(1555, "Selected: {0}"), addresses.SelectedServer.Name));
            return 0;
        }
    }
}
