using System;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The target as the publishing destinations read it (its root's attributes).
    /// </summary>
    public partial class CatapultTargetFile : ICatapultTargetFile
    {
        /// <summary>
        /// The target's file name without extension.
        /// </summary>
        public string Name => SourceUrl?.GetFileName() ?? string.Empty;

        public XmlNode XmlRoot => AcquireDocument().DocumentElement;

        public bool UseCustomTopicFileExtension => XmlNodeWrapper.GetAttributeBool(XmlRoot, "UseCustomTopicFileExtension");

        public string CustomTopicFileExtension => LookupAttribute("CustomTopicFileExtension");

        public bool MoveOutputContentToRoot => XmlNodeWrapper.GetAttributeBool(XmlRoot, "MoveOutputContentToRoot");

        ICatapultProject ICatapultTargetFile.Project => Project;

        public string LookupAttribute(string name)
        {
            var root = AcquireDocument().DocumentElement;
            return root.HasAttribute(name) ? root.GetAttribute(name) : null;
        }

        /// <summary>
        /// Where a project-relative link ("/Content/a.htm"; "Content/" already cut off when the
        /// output moves it to the root) lands in the output: relative to the output folder, or
        /// below targetFolder when absolute; a topic takes the custom topic extension unless
        /// keepExtension; spaces become underscores unless keepSpaces.
        /// </summary>
        public IUrl ToPatchedPath(IUrl targetFolder, IUrl link, bool absolute, bool keepExtension, bool keepSpaces)
        {
            string path = link.IsRelative ? link.ToString() : link.ToFileSystemPath();
            path = path.Replace('\\', '/').TrimStart('/');
            var url = new Url(path);
            if (!keepExtension && UseCustomTopicFileExtension && !string.IsNullOrEmpty(CustomTopicFileExtension) && url.HasExtensionIn(FileExtensions.Topic))
                path = path.Substring(0, path.Length - url.Extension.Length) + CustomTopicFileExtension.TrimStart('.');
            if (!keepSpaces)
                path = path.Replace(' ', '_');
            return absolute ? targetFolder.AddFile(path) : new Url(path);
        }
    }
}
