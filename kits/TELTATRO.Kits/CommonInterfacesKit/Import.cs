using System.Threading.Tasks;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The settings of an import that its wizard edits: the sources, the folder of the project
    /// they go to and the stylesheet they bring.
    /// </summary>
    public interface IImportFile
    {
        IUrlList Files { get; }
        string ImportFolder { get; set; }
        Url Stylesheet { get; set; }
    }

    /// <summary>
    /// Something that imports: runs, then gives back what it held.
    /// </summary>
    public interface IImporter
    {
        Task<bool> ImportAsync();
        void CleanUp();
    }

    /// <summary>
    /// Runs an import for a wizard: builds the result in a temporary folder (TempTargetFolder) and
    /// copies it into the real project folder (RealTargetFolder).
    /// </summary>
    public interface IImporterController
    {
        IUrl TempFolder { get; set; }
        IUrl TempTargetFolder { get; set; }
        IUrl RealTargetFolder { get; set; }
        IUrlList SourceFiles { get; set; }
        bool DeleteOld { get; set; }
        CatapultProject Project { get; set; }
        IUrl NewProjectFileUrl { get; set; }
        Task<bool> ImportAsync();
    }
}
