using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// What the import wizards need of the project open in the editor.
    /// </summary>
    public interface IFlareProject
    {
        IUrl SourceUrl { get; }
        Url BaseUrl { get; }
        IUrl ContentFolder { get; }
        IUrl GetMasterStylesheetUrl();
    }
}
