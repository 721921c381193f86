using TELTATRO.CommonInterfacesKit.SourceControl;

namespace TELTATRO.AppKit
{
    public static partial class ComponentLoader
    {
        /// <summary>
        /// The source-control provider of a type ("Git"): TELTATRO.SourceControl{type}Kit's
        /// SourceControlProvider, or null when that component is not there.
        /// </summary>
        public static ISourceControlProvider TryLoadSourceControlProvider(string providerType)
        {
            string assembly = "TELTATRO.SourceControl" + providerType + "Kit";
            return TryLoad<ISourceControlProvider>(assembly, assembly + ".SourceControlProvider");
        }
    }
}
