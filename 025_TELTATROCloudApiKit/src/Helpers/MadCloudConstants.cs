/*
 * Registry path names for the central server settings. The folder constants build on
 * RegistryFolder, giving "Central/Servers", "Central/CustomServers" and "Central/SelectedServer".
 */
namespace TELTATRO.CloudApiKit.Helpers
{
    public static class MadCloudConstants
    {
        public static readonly string TorbeTraCentralRemoteName = "TorbeTraCentral";
        public static readonly string RegistryFolder = "Central";
        public static readonly string CentralServersFolder = RegistryFolder + "/" + "Servers";
        public static readonly string CentralCustomServersFolder = RegistryFolder + "/" + "CustomServers";
        public static readonly string CentralSelectedServer = RegistryFolder + "/" + "SelectedServer";
    }
}
