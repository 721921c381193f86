using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlTextKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// Follows what a project file refers to: the href, src and Link attributes of an XML file
    /// (what the conditions leave of it) and the url(...) of a stylesheet, to files of the
    /// project that exist, and on through those.
    /// </summary>
    public class DependencyComputer : IDisposable
    {
        private static readonly Regex CssUrl = new Regex(@"url\(\s*['""]?([^'"")]+)['""]?\s*\)|@import\s+['""]([^'""]+)['""]");
        private static readonly string[] LinkAttributes = { "href", "src", "Link", "MasterToc", "MasterStylesheet", "MasterPageLayout", "Skin", "Stylesheet" };

        public DependencyComputer(CatapultProject project, SnippetManager snippets, ImageManager images)
        {
            Project = project;
        }

        public CatapultProject Project { get; }

        public void CollectReferences(Url file, UrlDictionary references, ConditionApplyer conditions = null)
        {
            foreach (var link in CollectLinks(file, conditions))
            {
                var target = Resolve(file, link);
                if (target != null && references.AddUnique(target))
                    CollectReferences(target, references, conditions);
            }
        }

        private static string[] CollectLinks(Url file, ConditionApplyer conditions)
        {
            if (!file.DoesFileExist())
                return new string[0];
            if (file.HasExtensionIn(FileExtensions.StyleSheet))
            {
                return CssUrl.Matches(System.IO.File.ReadAllText(file.ToFileSystemPath())).Cast<Match>()
                    .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            }
            var document = new XmlDocument { XmlResolver = null };
            try
            {
                document.Load(file.ToFileSystemPath());
            }
            catch (Exception)
            {
                return new string[0];
            }
            conditions?.ApplyConditions(document);
            return document.SelectNodes("//@*").Cast<XmlAttribute>().Where(a => LinkAttributes.Contains(a.LocalName)).Select(a => a.Value).ToArray();
        }

        /// <summary>
        /// The existing project file a link names ("/..." from the project folder, else from the
        /// file's folder); null for a web address, a bookmark or a file outside the project.
        /// </summary>
        private Url Resolve(Url file, string link)
        {
            if (string.IsNullOrWhiteSpace(link) || link.StartsWith("#") || link.Contains("://") || link.StartsWith("mailto:") || link.StartsWith("javascript:"))
                return null;
            string path = link.Split('#', '?')[0];
            if (path.Length == 0)
                return null;
            Url target;
            try
            {
                target = (path.StartsWith("/") ? Project.BaseUrl.AddFile(path) : file.ToFolder().AddFile(path)).ToUrl();
            }
            catch (UriFormatException)
            {
                return null;
            }
            return Project.BaseUrl.IsPrefixOf(target) && target.DoesFileExist() ? target : null;
        }

        public void Dispose()
        {
        }
    }
}
