using TELTATRO.CommonInterfacesKit.SourceControl;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The editors of the running program: the one with the current project and the window that
    /// holds the open documents.
    /// </summary>
    public partial class Application
    {
        public Editor PrimaryEditor { get; set; }

        public MdiEditor PrimaryMdiEditor { get; set; }

        /// <summary>
        /// Asks every editor to refresh its view (the enabled state of its commands).
        /// </summary>
        public void InvalidateUI()
        {
            PrimaryEditor?.UpdateUI();
            PrimaryMdiEditor?.UpdateUI();
        }

        /// <summary>
        /// The source-control provider of that type for a project folder, or null when the
        /// program has no such provider.
        /// </summary>
        public ISourceControlProvider TryLoadSourceControlProvider(string guid, Url database, Url databaseRoot, IUrl projectFolder, string providerType, Editor editor)
        {
            return ComponentLoader.TryLoadSourceControlProvider(providerType);
        }
    }
}
