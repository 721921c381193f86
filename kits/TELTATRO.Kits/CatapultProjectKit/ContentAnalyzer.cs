using System;
using System.Data;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// Finds the project files (Content and Project folders) that use a condition tag or a file
    /// tag, reading the files when asked. The answer is a table with a Path column (from the
    /// project folder, "Content/a.htm").
    /// </summary>
    public class ContentAnalyzer
    {
        private readonly CatapultProject _project;

        public ContentAnalyzer(CatapultProject project)
        {
            _project = project;
        }

        /// <summary>
        /// The XML files with an element (at any level) whose conditions name the tag.
        /// </summary>
        public DataTable LookupFilesUsingConditionTag(string tag)
        {
            return Lookup(file =>
            {
                var document = new XmlDocument { XmlResolver = null };
                try
                {
                    document.Load(file.ToFileSystemPath());
                }
                catch (Exception)
                {
                    return false;
                }
                return document.SelectNodes("//@*[local-name()='conditions']").Cast<XmlAttribute>()
                    .Any(a => a.Value.Split(',', ';').Any(t => string.Equals(t.Trim(), tag, StringComparison.OrdinalIgnoreCase)));
            });
        }

        /// <summary>
        /// The files whose file tags hold the tag.
        /// </summary>
        public DataTable LookupFilesUsingFileTag(string tag)
        {
            return Lookup(file => _project.GetFileTagsForFile(file).Any(t => string.Equals(t, tag, StringComparison.OrdinalIgnoreCase)));
        }

        private DataTable Lookup(Func<IUrl, bool> uses)
        {
            var table = new DataTable();
            table.Columns.Add("Path", typeof(string));
            foreach (var folder in new[] { _project.ContentFolder, _project.ProjectDataFolder })
            {
                foreach (Url file in FileSystem.Shared.CollectFiles(folder, FileTreeOperation.Recursive))
                {
                    if (!file.HasExtensionIn(FileSystem.PropertyFileExtension) && uses(file))
                        table.Rows.Add(file.ToRelative(_project.BaseUrl).ToString());
                }
            }
            return table;
        }
    }
}
