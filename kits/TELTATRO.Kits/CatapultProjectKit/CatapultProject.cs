using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CommonInterfacesKit.SourceControl;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// A project: its project file (root CatapultProject, whose attributes hold the project's
    /// properties: MasterStylesheet, DefaultTarget, xml:lang, source-control binding) and the
    /// folders beside it: Content (topics, Resources/Images, Resources/Stylesheets,
    /// Resources/TableStyles, Resources/Snippets), Project (TOCs, Targets, Imports, Skins, Users),
    /// Output and Temporary.
    /// </summary>
    public partial class CatapultProject : CatapultFile, IFlareProject, IDisposable
    {
        public static string Extension => "flprj";
        public static string ProjectDataFolderName => "Project";
        public static string ImageFileExtensionList => FileExtensions.Image;

        protected override string RootNodeName => "CatapultProject";

        public Url BaseUrl => SourceUrl?.ToFolder().ToUrl();

        public IUrl ContentFolder => BaseUrl.AddFolder(CatapultTopicFile.TypeFolder);
        public IUrl ResourcesFolder => ContentFolder.AddFolder("Resources");
        public IUrl ImagesFolder => ResourcesFolder.AddFolder("Images");
        public IUrl StylesheetFolder => ResourcesFolder.AddFolder(CatapultCssFile.TypeFolder);
        public IUrl TableStyleFolder => ResourcesFolder.AddFolder("TableStyles");
        public IUrl SnippetFolder => ResourcesFolder.AddFolder(CatapultSnippetFile.TypeFolder);
        public IUrl ProjectDataFolder => BaseUrl.AddFolder(ProjectDataFolderName);
        public IUrl TocFolder => ProjectDataFolder.AddFolder(CatapultTocFile.TypeFolder);
        public IUrl TargetFolder => ProjectDataFolder.AddFolder(CatapultTargetFile.TypeFolder);
        public IUrl ImportFolder => ProjectDataFolder.AddFolder(CatapultImportFile.TypeFolder);
        public IUrl SkinFolder => ProjectDataFolder.AddFolder(CatapultSkinFile.TypeFolder);
        public IUrl UsersFolder => ProjectDataFolder.AddFolder("Users");
        public IUrl OutputFolder => BaseUrl.AddFolder("Output");
        public IUrl TempFolder => BaseUrl.AddFolder("Temporary");
        public IUrl SourceControlLocalCacheFolder => TempFolder.AddFolder("SourceControl");
        public IUrl FileSyncCacheFolder => TempFolder.AddFolder("FileSync");

        /// <summary>
        /// Loads a project template (a project file that a new project is copied from).
        /// </summary>
        public void LoadTemplate(IUrl url)
        {
            Load(url);
        }

        public string GetProjectProperty(string name)
        {
            var root = AcquireDocument().DocumentElement;
            return root.HasAttribute(name) ? root.GetAttribute(name) : null;
        }

        /// <summary>
        /// Sets (or, with null, removes) an attribute of the project file's root.
        /// </summary>
        public void SetProjectProperty(string name, string value)
        {
            var root = AcquireDocument().DocumentElement;
            if (value == null)
                root.RemoveAttribute(name);
            else
                root.SetAttribute(name, value);
        }

        /// <summary>
        /// The project's master stylesheet, or null when it names none.
        /// </summary>
        public IUrl GetMasterStylesheetUrl()
        {
            string path = GetProjectProperty("MasterStylesheet");
            return string.IsNullOrEmpty(path) ? null : BaseUrl.AddFile(path);
        }

        /// <summary>
        /// A topic's title: its title element's text, else the text of its first heading, else
        /// its file name.
        /// </summary>
        public string ComputeTopicTitle(IUrl topic)
        {
            var doc = new XmlDocument();
            XmlDocumentWrapper.Load(doc, topic);
            string title = doc.DocumentElement.LookupDecendant("title")?.InnerText;
            if (!string.IsNullOrWhiteSpace(title))
                return title.Trim();
            var heading = doc.DocumentElement.CollectAll().FirstOrDefault(node => node.Name.Length == 2 && node.Name[0] == 'h' && char.IsDigit(node.Name[1]));
            if (heading != null && !string.IsNullOrWhiteSpace(heading.InnerText))
                return heading.InnerText.Trim();
            return topic.GetFileName();
        }

        public UrlList CollectTargets()
        {
            return FileSystem.Shared.CollectFiles(TargetFolder, CatapultTargetFile.FilePatterns);
        }

        public UrlList CollectSkins()
        {
            return FileSystem.Shared.CollectFiles(SkinFolder, "*." + CatapultSkinFile.Extension);
        }

        public UrlList CollectImports()
        {
            return FileSystem.Shared.CollectFiles(ImportFolder, CatapultImportFile.FilePatterns);
        }

        /// <summary>
        /// The target at the url (absolute, or from the project's folder: "/Project/Targets/x");
        /// null when it cannot be loaded.
        /// </summary>
        public CatapultTargetFile TryLoadTarget(IUrl url)
        {
            var target = new CatapultTargetFile(this);
            return target.TryLoad(Resolve(url)) ? target : null;
        }

        public CatapultSkinFile TryLoadSkin(IUrl url)
        {
            var skin = new CatapultSkinFile(this);
            return skin.TryLoad(Resolve(url)) ? skin : null;
        }

        /// <summary>
        /// The current user's settings file in the project (empty when the user has none yet).
        /// </summary>
        public CatapultUserFile LoadCurrentUser()
        {
            var user = new CatapultUserFile(this);
            var url = UsersFolder.AddFile(Environment.UserName + "." + CatapultUserFile.Extension);
            if (!user.TryLoad(url))
                user.SourceUrl = url.ToUrl();
            return user;
        }

        private IUrl Resolve(IUrl url)
        {
            return url.IsRelative ? BaseUrl.AddFile(url.ToUrl().OriginalString) : url;
        }

        #region Source control

        public ISourceControlProvider SourceControlProvider => SourceControlProviders.FirstOrDefault();

        public List<ISourceControlProvider> SourceControlProviders { get; } = new List<ISourceControlProvider>();

        public bool SourceControlBound
        {
            get { return GetProjectProperty("SourceControlBound") == "true"; }
            set { SetProjectProperty("SourceControlBound", value ? "true" : null); }
        }

        public string SourceControlDatabase
        {
            get { return GetProjectProperty("SourceControlDatabase"); }
            set { SetProjectProperty("SourceControlDatabase", value); }
        }

        public string SourceControlDatabaseRoot
        {
            get { return GetProjectProperty("SourceControlDatabaseRoot"); }
            set { SetProjectProperty("SourceControlDatabaseRoot", value); }
        }

        public string SourceControlProviderType
        {
            get { return GetProjectProperty("SourceControlProviderType"); }
            set { SetProjectProperty("SourceControlProviderType", value); }
        }

        public string ProjectGuid
        {
            get { return GetProjectProperty("ProjectGuid"); }
            set { SetProjectProperty("ProjectGuid", value); }
        }

        #endregion

        public void Dispose()
        {
            foreach (var provider in SourceControlProviders)
                provider.Dispose();
            SourceControlProviders.Clear();
        }
    }
}
