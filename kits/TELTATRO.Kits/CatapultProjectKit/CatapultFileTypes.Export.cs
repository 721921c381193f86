using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// A micro-content set (Project/MicroContent/x.flmco): MicroContent elements with phrases
    /// and responses.
    /// </summary>
    public partial class CatapultMicroContentFile : CatapultFile
    {
        public CatapultMicroContentFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flmco";
        public static string TypeFolder => "MicroContent";
    }

    /// <summary>
    /// A glossary (Project/Glossaries/x.flglo): GlossaryEntry elements, each with a Term and its
    /// Definition.
    /// </summary>
    public class CatapultGlossaryFile : CatapultFile
    {
        public CatapultGlossaryFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flglo";
        public static string TypeFolder => "Glossaries";

        /// <summary>
        /// Each term (its text) with its entry; filled by CacheLinkSet.
        /// </summary>
        public Dictionary<string, XmlNode> Term2EntryMap { get; } = new Dictionary<string, XmlNode>();

        public override void CacheLinkSet()
        {
            base.CacheLinkSet();
            Term2EntryMap.Clear();
            foreach (XmlNode entry in Document.SelectNodes("//GlossaryEntry"))
            {
                string term = entry.SelectSingleNode("Terms/Term|Term")?.InnerText.Trim();
                if (!string.IsNullOrEmpty(term) && !Term2EntryMap.ContainsKey(term))
                    Term2EntryMap.Add(term, entry);
            }
        }
    }

    /// <summary>
    /// A header file of context-sensitive help ids (Project/Advanced/x.h): "#define ID 1000"
    /// lines.
    /// </summary>
    public class CatapultHeaderFile : CatapultFile
    {
        private static readonly System.Text.RegularExpressions.Regex Define = new System.Text.RegularExpressions.Regex(@"^\s*#define\s+(\S+)\s+(\S+)");

        public CatapultHeaderFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "h";

        /// <summary>
        /// Each id the file defines with its line.
        /// </summary>
        public Dictionary<string, string> IdLineMap { get; } = new Dictionary<string, string>();

        public override void Load(IUrl url)
        {
            IdLineMap.Clear();
            foreach (string line in System.IO.File.ReadAllLines(url.ToFileSystemPath()))
            {
                var match = Define.Match(line);
                if (match.Success)
                    IdLineMap[match.Groups[1].Value] = line;
            }
            SourceUrl = url.ToUrl();
        }
    }

    /// <summary>
    /// An alias file (Project/Advanced/x.flali): Map elements that give a help id (Name) its
    /// topic (Link).
    /// </summary>
    public class CatapultAliasFile : CatapultFile
    {
        public CatapultAliasFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flali";

        public Dictionary<string, string> IdToTopicMap => Document.SelectNodes("//Map").Cast<XmlElement>()
            .GroupBy(map => map.GetAttribute("Name")).ToDictionary(group => group.Key, group => group.First().GetAttribute("Link"));
    }

    public class CatapultBrowseSequenceFile : CatapultFile
    {
        public CatapultBrowseSequenceFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flbrs";
    }

    public class CatapultBatchTargetFile : CatapultFile
    {
        public static string Extension => "flbat";
        public static string ExtensionList => "flbat";
    }

    /// <summary>
    /// A variable set file of the project (Project/VariableSets/x.flvar).
    /// </summary>
    public class CatapultVariableSetFile : CatapultFile
    {
        public static string Extension => "flvar";
        public static string TypeFolder => "VariableSets";
    }
}
