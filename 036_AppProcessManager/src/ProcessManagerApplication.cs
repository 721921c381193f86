/*
 * Sets up the process manager application with the splash turned off, and during service setup
 * adds a process manager host and client when loading them returns one.
 */
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;

namespace App.ProcessManager
{
    public class ProcessManagerApplication : WpfApplication
    {
        public override string Title => "TorbeTra Process Manager";
        public override bool DisplayWindow => false;

        public ProcessManagerApplication()
        {
            RunSplash = false;
        }

        protected override void InitServices()
        {
            IServiceHost sh = ComponentLoader.TryLoadProcessManagerServiceHost();

            // A null result is skipped, so only loaded components are added.
            if (sh != null)
                ServiceHosts.Add(sh);

            IServiceClient sc = ComponentLoader.TryLoadProcessManager();

            if (sc != null)
                ServiceClients.Add(sc);

            // Runs after both additions, so the base method starts with any loaded host and client
            // already in the lists.
            base.InitServices();
        }
    }
}
