using System;
using System.Globalization;
using System.Linq;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The target's built output as publishing reads it: the output folder (one subfolder per
    /// language when it holds several), its start file, and the build's publishing metadata in
    /// each language root's Data/PublishMetadata/ folder.
    /// </summary>
    public partial class CatapultTargetFile
    {
        private static readonly Lazy<string[]> CultureNames = new Lazy<string[]>(() =>
            CultureInfo.GetCultures(CultureTypes.AllCultures).Select(c => c.Name).Where(n => n.Length > 0).ToArray());

        public string Comment => LookupAttribute("Comment");

        /// <summary>
        /// The folder the target was built into, as the host sets it after a build.
        /// </summary>
        public IUrl OutputFolder { get; set; }

        public IUrl TempFolder => Url.ApplicationTempPath.AddFolder("Publish").AddFolder(string.IsNullOrEmpty(Name) ? "Target" : Name);

        public IUrl GetPublishMetadataFolder(string language)
        {
            return LanguageRoot(language).AddFolder("Data").AddFolder("PublishMetadata");
        }

        /// <summary>
        /// The output of the language: its language folders, its start file (the target's
        /// OutputFile, else Default with the topic extension) and its custom topic extension; null
        /// when the language's folder does not exist.
        /// </summary>
        public ICatapultTargetOutputFile LoadOutputFile(string language)
        {
            IUrl root = LanguageRoot(language);
            if (OutputFolder == null || !root.DoesDirectoryExist())
                return null;
            string extension = UseCustomTopicFileExtension ? CustomTopicFileExtension : null;
            var languages = new StringList();
            foreach (Url folder in FileSystem.Shared.CollectFolders(OutputFolder))
            {
                string name = folder.ToFileSystemPath().TrimEnd('/', '\\');
                name = name.Substring(name.LastIndexOfAny(new[] { '/', '\\' }) + 1);
                if (CultureNames.Value.Contains(name, StringComparer.OrdinalIgnoreCase))
                    languages.Add(name);
            }
            return new TargetOutputFile
            {
                Languages = languages,
                GeneratedTarget = root.AddFile(LookupAttribute("OutputFile") ?? "Default." + (extension ?? "htm")),
                CustomTopicFileExtension = extension
            };
        }

        private IUrl LanguageRoot(string language)
        {
            return language == null ? OutputFolder : OutputFolder.AddFolder(language);
        }

        private class TargetOutputFile : ICatapultTargetOutputFile
        {
            public StringList Languages { get; set; }

            public IUrl GeneratedTarget { get; set; }

            public string CustomTopicFileExtension { get; set; }
        }
    }
}
