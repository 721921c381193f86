using System;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The target as the exporter reads it: its kind of output, the files it builds with
    /// (MasterToc, AliasFile, SearchFilterSet, MasterBrowseSequence, Glossaries attributes) and
    /// its variable overrides (Variables/Variable Name="Set.Name" children).
    /// </summary>
    public partial class CatapultTargetFile
    {
        private static readonly string[] PrinterTypes = { "PDF", "MsWord", "FrameMaker", "XPS", "XHTML", "MsPowerPoint", "HtmlPrint" };

        public bool IsPrinterBased => PrinterTypes.Contains(Type);

        public bool IsWebHelpBased => Type.StartsWith("WebHelp", StringComparison.Ordinal);

        public bool IsDita => Type == "DITA";

        /// <summary>
        /// Whether the output carries micro content (HTML5 and mobile WebHelp).
        /// </summary>
        public bool SupportsMicroContent => IsWebHelp2 || IsWebHelpMobile;

        /// <summary>
        /// An attribute the target file itself sets (nothing inherited).
        /// </summary>
        public string LookupLocalAttribute(string name)
        {
            return LookupAttribute(name);
        }

        /// <summary>
        /// A link of the target's settings as a file of the project; with mustExist, null when
        /// the file is missing.
        /// </summary>
        public IUrl ResolveLocalLink(string link, bool mustExist)
        {
            var url = Project?.ResolveLocalLink(link) ?? (string.IsNullOrEmpty(link) ? null : SourceUrl.ToFolder().AddFile(link));
            return url == null || (mustExist && !url.DoesFileExist()) ? null : url;
        }

        /// <summary>
        /// The TOC the target builds from (its MasterToc, else the project's); null when none
        /// loads.
        /// </summary>
        public CatapultTocFile LoadMasterToc()
        {
            return Project?.TryLoadToc(Project.GetMasterTocUrl(this));
        }

        public CatapultAliasFile LoadAliasFile()
        {
            return Load(new CatapultAliasFile(Project), "AliasFile");
        }

        public CatapultFile GetSearchFilterSet()
        {
            return Load(new CatapultFile(Project), "SearchFilterSet");
        }

        public CatapultBrowseSequenceFile LoadBrowseSequence()
        {
            return Load(new CatapultBrowseSequenceFile(Project), "MasterBrowseSequence");
        }

        private T Load<T>(T file, string attribute) where T : CatapultFile
        {
            var url = ResolveLocalLink(LookupAttribute(attribute), true);
            return url != null && file.TryLoad(url) ? file : null;
        }

        /// <summary>
        /// The glossaries the target uses (its Glossaries attribute, ';'-separated; all the
        /// project's when it names none).
        /// </summary>
        public UrlList GetGlossaries()
        {
            string list = LookupAttribute("Glossaries");
            if (string.IsNullOrEmpty(list))
                return Project?.CollectGlossaries() ?? new UrlList();
            return new UrlList(list.Split(';').Select(link => ResolveLocalLink(link.Trim(), true)).Where(url => url != null));
        }

        /// <summary>
        /// A variable as the target has it: its own override, else the project's.
        /// </summary>
        public VariableDefinition LookupVariable(string setName, string name)
        {
            string longName = VariableFormatter.FormatLongVariable(setName, name);
            var overrideNode = AcquireDocument().DocumentElement.SelectNodes("Variables/Variable").Cast<XmlElement>()
                .FirstOrDefault(v => string.Equals(v.GetAttribute("Name"), longName, StringComparison.OrdinalIgnoreCase));
            var definition = Project?.LookupVariable(longName);
            if (overrideNode == null)
                return definition;
            return new VariableDefinition { SetName = setName, Name = name, Definition = overrideNode.InnerText, Comment = definition?.Comment, Type = definition?.Type ?? VariableType.NoDefinitionType, Node = overrideNode };
        }
    }
}
