using System;
using System.Reflection;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Loads the program's optional components by name from the assemblies beside it; a component
    /// that is not there, or cannot be made, gives null.
    /// </summary>
    public static partial class ComponentLoader
    {
        /// <summary>
        /// The process-manager service (Service.ProcessManager), to host.
        /// </summary>
        public static IServiceHost TryLoadProcessManagerServiceHost()
        {
            return TryLoad<IServiceHost>("Service.ProcessManager", "Service.ProcessManager.ProcessManagerServiceHost");
        }

        /// <summary>
        /// A client of the process-manager service (Service.ProcessManager.Client); it is also the
        /// program's IProcessManager.
        /// </summary>
        public static IServiceClient TryLoadProcessManager()
        {
            return TryLoad<IServiceClient>("Service.ProcessManager.Client", "Service.ProcessManager.Client.ProcessManagerClient");
        }

        private static T TryLoad<T>(string assemblyName, string typeName) where T : class
        {
            try
            {
                var type = Assembly.Load(assemblyName).GetType(typeName, true);
                return Activator.CreateInstance(type) as T;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
