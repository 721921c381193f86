using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The settings of a Markdown import: which headings start new topics, how the Markdown tags
    /// map to the project's styles (block, inline, list and definition-list maps), the
    /// stylesheets, and the conversions of lists and definition lists.
    /// </summary>
    public class CatapultImportMarkdownFile : CatapultImportFile
    {
        private Url _tableStyleSheet;
        private Dictionary<string, string> _blockStyles = new Dictionary<string, string>();
        private Dictionary<string, string> _inlineStyles = new Dictionary<string, string>();
        private Dictionary<string, string> _listStyles = new Dictionary<string, string>();
        private Dictionary<string, string> _definitionListStyles = new Dictionary<string, string>();

        public CatapultImportMarkdownFile()
        {
        }

        public CatapultImportMarkdownFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flimpmd";

        public override string ImportType => "Markdown";

        [ImportSetting]
        public bool CreateNewStylesheet { get; set; }

        [ImportSetting]
        public Url TableStyleSheet
        {
            get { return _tableStyleSheet; }
            set { SetProperty(ref _tableStyleSheet, value); }
        }

        [ImportSetting]
        public bool ImportResources { get; set; } = true;

        /// <summary>
        /// The longest name a new topic file gets from its first line (0: no limit).
        /// </summary>
        [ImportSetting]
        public int FilenameLength { get; set; }

        [ImportSetting]
        public bool UseFirstHeadingAsTopicTitle { get; set; } = true;

        [ImportSetting]
        public bool ConvertSimpleLists { get; set; }

        [ImportSetting]
        public bool ConvertDefinitionLists { get; set; }

        /// <summary>
        /// The tags (after mapping) that start a new topic.
        /// </summary>
        public ValueStringList NewTopicStyles { get; set; } = new ValueStringList { "h1" };

        public Dictionary<string, string> BlockStyles
        {
            get { return _blockStyles; }
            set { SetProperty(ref _blockStyles, value ?? new Dictionary<string, string>()); }
        }

        public Dictionary<string, string> InlineStyles
        {
            get { return _inlineStyles; }
            set { SetProperty(ref _inlineStyles, value ?? new Dictionary<string, string>()); }
        }

        public Dictionary<string, string> ListStyles
        {
            get { return _listStyles; }
            set { SetProperty(ref _listStyles, value ?? new Dictionary<string, string>()); }
        }

        public Dictionary<string, string> DefinitionListStyles
        {
            get { return _definitionListStyles; }
            set { SetProperty(ref _definitionListStyles, value ?? new Dictionary<string, string>()); }
        }

        /// <summary>
        /// The maps that apply to block tags, by name.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> StyleGroups => new Dictionary<string, Dictionary<string, string>>
        {
            { nameof(BlockStyles), BlockStyles },
            { nameof(ListStyles), ListStyles },
            { nameof(DefinitionListStyles), DefinitionListStyles }
        };

        /// <summary>
        /// The order in which the block maps are tried: the first that maps a tag wins.
        /// </summary>
        public IEnumerable<string> BlockGroups => new[] { nameof(BlockStyles), nameof(ListStyles), nameof(DefinitionListStyles) };

        protected override void ReadLists(XmlElement root)
        {
            if (root.SelectSingleNode("NewTopicStyles") is XmlElement topics)
                NewTopicStyles = new ValueStringList(topics.SelectNodes("Style").Cast<XmlElement>().Select(style => style.GetAttribute("Name")));
            BlockStyles = ReadMap(root, nameof(BlockStyles), BlockStyles);
            InlineStyles = ReadMap(root, nameof(InlineStyles), InlineStyles);
            ListStyles = ReadMap(root, nameof(ListStyles), ListStyles);
            DefinitionListStyles = ReadMap(root, nameof(DefinitionListStyles), DefinitionListStyles);
        }

        protected override void WriteLists(XmlElement root)
        {
            var topics = AddChild(root, "NewTopicStyles");
            foreach (string name in NewTopicStyles)
                AddChild(topics, "Style").SetAttribute("Name", name);
            WriteMap(root, nameof(BlockStyles), BlockStyles);
            WriteMap(root, nameof(InlineStyles), InlineStyles);
            WriteMap(root, nameof(ListStyles), ListStyles);
            WriteMap(root, nameof(DefinitionListStyles), DefinitionListStyles);
        }
    }
}
