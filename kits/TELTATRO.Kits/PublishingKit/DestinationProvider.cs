using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.PublishingKit
{
    /// <summary>
    /// A kind of publish destination as the host lists it: its name and type, its options pane,
    /// the server it talks to and how the user logs in and out.
    /// </summary>
    public abstract partial class DestinationProvider
    {
        /// <summary>
        /// The type written into a destination file, e.g. "servicenow".
        /// </summary>
        public abstract string DestinationType { get; }

        public abstract string Name { get; }

        public virtual bool IsEnabled => true;

        /// <summary>
        /// Whether the destination shares its host (and credentials) with the host program's other
        /// destinations.
        /// </summary>
        public virtual bool SyncsWithCommonHost => true;

        public virtual bool HasLogout => false;

        public virtual bool HasSandbox => false;

        public virtual bool HasDestinationId => false;

        public virtual bool HasBasicLogin => false;

        public virtual IPluginLicenseController PluginLicenseController => null;

        /// <summary>
        /// The options pane the destination dialog shows (a Control implementing
        /// IDestinationOptionsControl).
        /// </summary>
        public abstract object CreateDestinationOptionsControl();

        public abstract string GetHostName(bool isSandbox = false);

        /// <summary>
        /// The path on the host that logging in starts from.
        /// </summary>
        public abstract string GetPath();

        /// <summary>
        /// Logs the user in (refw is the window asking), keeping the credentials in the password
        /// safe below passwordRegistryRoot; false when it failed.
        /// </summary>
        public abstract bool Login(object refw, IUserAssistant ua, string directory, Registry passwordRegistryRoot, bool isSandbox = false, bool isBasicLogin = false);

        public virtual bool Logout(object refw, IUserAssistant ua, string directory, Registry passwordRegistryRoot, bool isSandbox = false, bool isBasicLogin = false)
        {
            var safe = new PasswordSafe(Publisher.SafeRegistryFolder, passwordRegistryRoot);
            safe.Load();
            safe.RemoveCredential(GetHostName(isSandbox), directory);
            safe.Save();
            return true;
        }
    }
}
