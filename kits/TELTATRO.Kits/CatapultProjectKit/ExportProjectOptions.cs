using System;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// What an export of a project keeps: all files, what a condition-tag or file-tag expression
    /// keeps, what a target builds, or a manual selection.
    /// </summary>
    public enum ExportProjectType
    {
        ExportAllProjectFiles,
        ResultFromConditionTags,
        ResultFromFileTags,
        ResultFromTarget,
        ResultFromManualSelection
    }

    /// <summary>
    /// What an export leaves: a project folder, a package, a project template, or the flat
    /// image-only folder of an AR project.
    /// </summary>
    public enum ExportOutputType
    {
        Folder,
        Package,
        Template,
        FolderNWTargetFolder
    }

    public enum ExportMissingFileOption
    {
        None,
        Primary,
        Selected
    }

    /// <summary>
    /// Which target adds the build files an exported project misses: the primary one or the one
    /// at TargetFilePath.
    /// </summary>
    public class ExportProjectMissingFileOptions
    {
        public ExportMissingFileOption TargetFileOption { get; set; }
        public string TargetFilePath { get; set; }
    }

    /// <summary>
    /// The settings of the Export Project dialog.
    /// </summary>
    public class ExportProjectOptions : ExportProjectMissingFileOptions
    {
        public ExportProjectType DestinationType { get; set; }
        public ExportOutputType ExportType { get; set; }

        /// <summary>
        /// The folder the exported project (or package) goes into, and its name.
        /// </summary>
        public string DestinationPath { get; set; }
        public string DestinationName { get; set; }

        public string ConditionTagExpression { get; set; }
        public string FileTagExpression { get; set; }

        /// <summary>
        /// The target (ResultFromTarget), as a path.
        /// </summary>
        public string TargetPath { get; set; }

        /// <summary>
        /// The files of a manual selection: content files and project (data) files.
        /// </summary>
        public UrlList SelectedContentFiles { get; set; } = new UrlList();
        public UrlList SelectedProjectFiles { get; set; } = new UrlList();

        /// <summary>
        /// Whether snippets and variables are replaced by their content in the exported files.
        /// </summary>
        public bool TargetConvertSnippets { get; set; }
        public bool TargetConvertVariables { get; set; }

        public string TemplateName { get; set; }
        public string TemplateDescription { get; set; }

        /// <summary>
        /// Where project templates are kept (Documents/My Templates unless set).
        /// </summary>
        public IUrl TemplatesFolder { get; set; } = new Url(Url.UserDocumentsPath.TrimEnd('/', '\\') + "/My Templates/");

        /// <summary>
        /// The folder of the template TemplateName.
        /// </summary>
        public IUrl GetTemplateFolder()
        {
            return TemplatesFolder.AddFolder(TemplateName);
        }
    }

    /// <summary>
    /// The exporter as the host's Export Project dialog drives it.
    /// </summary>
    public interface IExportProjectController : IDisposable
    {
        string ErrorMessage { get; }

        IUrl ProcessExportOptions();
    }
}
