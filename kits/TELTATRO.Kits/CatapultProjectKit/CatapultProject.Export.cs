using System;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The project as the exporter reads it: its files by kind, master files (project
    /// properties MasterToc, MasterPageLayout, MasterStylesheet, or the target's own), file
    /// tags, variables and system variables.
    /// </summary>
    public partial class CatapultProject : IVariableSource
    {
        private ContentAnalyzer _contentAnalyzer;

        public IUrl PageLayoutFolder => ResourcesFolder.AddFolder(CatapultPageLayoutFile.TypeFolder);
        public IUrl GlossaryFolder => ProjectDataFolder.AddFolder(CatapultGlossaryFile.TypeFolder);
        public IUrl MicroContentFolder => ProjectDataFolder.AddFolder(CatapultMicroContentFile.TypeFolder);
        public IUrl VariableSetFolder => ProjectDataFolder.AddFolder(CatapultVariableSetFile.TypeFolder);
        public IUrl AdvancedFolder => ProjectDataFolder.AddFolder("Advanced");

        public ContentAnalyzer ContentAnalyzer => _contentAnalyzer ?? (_contentAnalyzer = new ContentAnalyzer(this));

        /// <summary>
        /// A project file loaded as the kind of file its extension names; a file of no XML
        /// kind (an image, a stylesheet) or one that does not parse gives null.
        /// </summary>
        public CatapultFile TryLoadFile(IUrl url)
        {
            CatapultFile file;
            if (url.HasExtensionIn(CatapultTopicFile.ExtensionList))
                file = new CatapultTopicFile(this);
            else if (url.HasExtensionIn(CatapultTocFile.Extension))
                file = new CatapultTocFile(this);
            else if (url.HasExtensionIn(CatapultTargetFile.ExtensionList))
                file = new CatapultTargetFile(this);
            else if (url.HasExtensionIn(CatapultGlossaryFile.Extension))
                file = new CatapultGlossaryFile(this);
            else if (url.HasExtensionIn(CatapultMicroContentFile.Extension))
                file = new CatapultMicroContentFile(this);
            else if (url.HasExtensionIn("flsnp;mcsnp;flvar;flcts;flprj;flskn;flpgl;flmsp;flbrs;flali;flbat;flsfs;props"))
                file = new CatapultFile(this);
            else
                return null;
            return file.TryLoad(url) ? file : null;
        }

        public CatapultTocFile TryLoadToc(IUrl url)
        {
            return TryLoad(new CatapultTocFile(this), url);
        }

        public CatapultGlossaryFile TryLoadGlossary(IUrl url)
        {
            return TryLoad(new CatapultGlossaryFile(this), url);
        }

        public CatapultHeaderFile TryLoadHeaderFile(IUrl url)
        {
            var header = new CatapultHeaderFile(this);
            return header.TryLoad(Resolve(url)) ? header : null;
        }

        private T TryLoad<T>(T file, IUrl url) where T : CatapultFile
        {
            return url != null && file.TryLoad(Resolve(url)) ? file : null;
        }

        public UrlList CollectMicroContentSets()
        {
            return FileSystem.Shared.CollectFiles(MicroContentFolder, "*." + CatapultMicroContentFile.Extension);
        }

        public UrlList CollectGlossaries()
        {
            return FileSystem.Shared.CollectFiles(GlossaryFolder, "*." + CatapultGlossaryFile.Extension);
        }

        public UrlList CollectHeaderFiles()
        {
            return FileSystem.Shared.CollectFiles(AdvancedFolder, "*." + CatapultHeaderFile.Extension);
        }

        public UrlList CollectVariableSets()
        {
            return FileSystem.Shared.CollectFiles(VariableSetFolder, "*." + CatapultVariableSetFile.Extension);
        }

        /// <summary>
        /// The project's primary target (its DefaultTarget property); null when it names none.
        /// </summary>
        public IUrl GetPrimaryTargetUrl()
        {
            string path = GetProjectProperty("DefaultTarget");
            return string.IsNullOrEmpty(path) ? null : ResolveLocalLink(path);
        }

        public CatapultTargetFile TryLoadPrimaryTarget()
        {
            var url = GetPrimaryTargetUrl();
            return url == null ? null : TryLoadTarget(url);
        }

        /// <summary>
        /// A link of the project ("/Project/TOCs/Master.fltoc" from the project's folder, or
        /// relative to it) as a file.
        /// </summary>
        public IUrl ResolveLocalLink(string link)
        {
            if (string.IsNullOrEmpty(link))
                return null;
            return new Url(link).ToResolved(BaseUrl, BaseUrl);
        }

        /// <summary>
        /// The stylesheet a file is laid out with under the target: the master stylesheet.
        /// </summary>
        public IUrl GetStylesheet(IUrl file, CatapultTargetFile target)
        {
            return GetMasterStylesheetUrl(target);
        }

        /// <summary>
        /// The page layout a file is laid out with under the target: the master page layout.
        /// </summary>
        public IUrl GetPageLayout(IUrl file, CatapultTargetFile target)
        {
            return GetMasterPageLayoutUrl(target);
        }

        public IUrl GetMasterStylesheetUrl(CatapultTargetFile target)
        {
            return GetMasterUrl(target, "MasterStylesheet") ?? GetMasterStylesheetUrl();
        }

        /// <summary>
        /// The master stylesheet, else the first stylesheet of the project.
        /// </summary>
        public IUrl GetMasterOrFirstStylesheetUrl(CatapultTargetFile target)
        {
            return GetMasterStylesheetUrl(target) ?? FileSystem.Shared.CollectFiles(StylesheetFolder, CatapultCssFile.FilePatterns).FirstOrDefault();
        }

        public IUrl GetBrandingStylesheetUrl(CatapultTargetFile target)
        {
            return GetMasterUrl(target, "BrandingStylesheet");
        }

        public IUrl GetMasterTocUrl()
        {
            return ResolveLocalLink(GetProjectProperty("MasterToc"));
        }

        public IUrl GetMasterTocUrl(CatapultTargetFile target)
        {
            return GetMasterUrl(target, "MasterToc") ?? GetMasterTocUrl();
        }

        public IUrl GetMasterPageLayoutUrl()
        {
            return ResolveLocalLink(GetProjectProperty("MasterPageLayout"));
        }

        public IUrl GetMasterPageLayoutUrl(CatapultTargetFile target)
        {
            return GetMasterUrl(target, "MasterPageLayout") ?? GetMasterPageLayoutUrl();
        }

        private IUrl GetMasterUrl(CatapultTargetFile target, string name)
        {
            string path = target?.LookupAttribute(name);
            return string.IsNullOrEmpty(path) ? null : ResolveLocalLink(path);
        }

        public void SetMasterTocUrl(string url)
        {
            SetProjectProperty("MasterToc", ToProjectLink(url));
        }

        public void SetMasterPageLayoutUrl(string url)
        {
            SetProjectProperty("MasterPageLayout", ToProjectLink(url));
        }

        public void SetMasterStylesheetUrl(string url)
        {
            SetProjectProperty("MasterStylesheet", ToProjectLink(url));
        }

        /// <summary>
        /// Points the master TOC (page layout, stylesheet) at the first one the project has, or
        /// at none.
        /// </summary>
        public void SetDefaultMasterTocUrl()
        {
            SetMasterTocUrl(FileSystem.Shared.CollectFiles(TocFolder, CatapultTocFile.FilePatterns).FirstOrDefault()?.ToString());
        }

        public void SetDefaultMasterPageLayoutUrl()
        {
            SetMasterPageLayoutUrl(FileSystem.Shared.CollectFiles(PageLayoutFolder, CatapultPageLayoutFile.FilePatterns).FirstOrDefault()?.ToString());
        }

        public void SetDefaultMasterStylesheetUrl()
        {
            SetMasterStylesheetUrl(FileSystem.Shared.CollectFiles(StylesheetFolder, CatapultCssFile.FilePatterns).FirstOrDefault()?.ToString());
        }

        /// <summary>
        /// A file of the project as the project file names it: "/Project/TOCs/Master.fltoc".
        /// </summary>
        private string ToProjectLink(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            var file = new Url(url);
            return file.IsRelative ? url : file.ToRootFrom(BaseUrl).ToString();
        }

        /// <summary>
        /// Removes what ties the project to a central server (its Central* properties).
        /// </summary>
        public void RemoveTorbeTraCentralInfo()
        {
            var root = AcquireDocument().DocumentElement;
            foreach (var attribute in root.Attributes.Cast<XmlAttribute>().Where(a => a.LocalName.StartsWith("Central")).ToList())
                root.RemoveAttributeNode(attribute);
        }

        /// <summary>
        /// The file tags of a project file, kept in its property file (file + ".props"):
        /// &lt;CatapultFileProperties FileTags="Status.Approved,Audience.Admin" /&gt;.
        /// </summary>
        public StringList GetFileTagsForFile(IUrl file)
        {
            var properties = FileSystem.Shared.GetFilePropertyFile(file);
            if (properties == null || !properties.DoesFileExist())
                return new StringList();
            try
            {
                var document = new XmlDocument();
                XmlDocumentWrapper.Load(document, properties);
                return XmlNodeWrapper.GetAttributeStringList(document.DocumentElement, "FileTags", ',');
            }
            catch (XmlException)
            {
                return new StringList();
            }
        }

        /// <summary>
        /// A variable of the project's variable sets by long name ("Set.Name").
        /// </summary>
        public VariableDefinition LookupVariable(string longName)
        {
            VariableFormatter.SplitLongVariable(longName, out string setName, out string name);
            foreach (Url url in CollectVariableSets())
            {
                var file = new VariablesFile { SetName = VariableSet.GetSetName(url, VariableSetFolder) };
                if (string.Equals(file.SetName, setName, StringComparison.OrdinalIgnoreCase) && file.TryLoad(url))
                    return file.VariableSet.Lookup(name);
            }
            return null;
        }

        /// <summary>
        /// The project's own System variables; null for one it does not know. DefaultUrl, HomeUrl
        /// and the Jump variables come from the primary target's attributes (HomeUrl and the Jump
        /// URLs falling back to DefaultUrl), an empty string where there is none.
        /// </summary>
        public string LookupSystemVariable(string name)
        {
            switch (name)
            {
                case "ProjectTitle":
                case "GlossaryTitle":
                    return SourceUrl?.GetFileName();
                case "DefaultUrl":
                case "Jump1Text":
                case "Jump2Text":
                    return TryLoadPrimaryTarget()?.LookupAttribute(name) ?? "";
                case "HomeUrl":
                case "Jump1Url":
                case "Jump2Url":
                    var target = TryLoadPrimaryTarget();
                    return target?.LookupAttribute(name) ?? target?.LookupAttribute("DefaultUrl") ?? "";
                case "Date":
                    return DateTime.Now.ToShortDateString();
                case "Time":
                    return DateTime.Now.ToShortTimeString();
                default:
                    return null;
            }
        }

        /// <summary>
        /// A topic's title; with lookupOnly the topic is read but nothing is cached.
        /// </summary>
        public string ComputeTopicTitle(IUrl topic, bool lookupOnly)
        {
            return topic.DoesFileExist() ? ComputeTopicTitle(topic) : topic.GetFileName();
        }

        /// <summary>
        /// A System.Linked* variable of a linked topic: LinkedHeader is its first heading,
        /// LinkedTitle its title, LinkedFile its file name.
        /// </summary>
        public static string ComputeLinkedSystemVariable(IUrl topic, string name, CatapultProject project)
        {
            if (name == "LinkedFile" || !topic.DoesFileExist())
                return topic.GetFileName();
            if (name == "LinkedTitle")
                return project.ComputeTopicTitle(topic);
            var document = new XmlDocument();
            XmlDocumentWrapper.Load(document, topic);
            var heading = document.DocumentElement.CollectAll().FirstOrDefault(node => node.LocalName.Length == 2 && node.LocalName[0] == 'h' && char.IsDigit(node.LocalName[1]));
            return heading?.InnerText.Trim() ?? topic.GetFileName();
        }
    }
}
