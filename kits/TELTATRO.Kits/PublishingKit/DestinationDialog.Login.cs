using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.PublishingKit
{
    public partial class DestinationDialog
    {
        /// <summary>
        /// Whether the provider's basic (user name and password) login is used.
        /// </summary>
        public bool BasicLogin { get; set; }

        bool IDestinationDialog.HasCredentials => HasCredentials(Host);
    }
}
