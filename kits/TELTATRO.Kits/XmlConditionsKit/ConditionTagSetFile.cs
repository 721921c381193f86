using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsKit
{
    /// <summary>
    /// One tag of a condition tag set.
    /// </summary>
    public class ConditionTag
    {
        public string Name { get; set; }
        public string BackgroundColor { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// A condition tag set file (Project/ConditionTagSets/Name.flcts):
    /// &lt;CatapultConditionTagSet&gt;&lt;ConditionTag Name="Online" BackgroundColor="#C0FFC0"
    /// Comment="..." /&gt;...&lt;/CatapultConditionTagSet&gt;. Its Name is the set's name, the
    /// first part of a tag's long name ("Default.Online").
    /// </summary>
    public class ConditionTagSetFile : CatapultFile
    {
        public static string Extension => "flcts";
        public static string TypeFolder => "ConditionTagSets";

        public string Name { get; set; }

        public List<ConditionTag> ConditionTags { get; } = new List<ConditionTag>();

        protected override string RootNodeName => "CatapultConditionTagSet";

        public override void Load(IUrl url)
        {
            base.Load(url);
            if (Name == null)
                Name = url.ToUrl().NameWithoutExtension;
            ReadTags();
        }

        /// <summary>
        /// Loads the set from the markup of a set held in a property (a whole
        /// CatapultConditionTagSet element or only its ConditionTag children); null or empty
        /// leaves an empty set.
        /// </summary>
        public void LoadRootContents(string xml)
        {
            Document = null;
            var document = AcquireDocument();
            if (!string.IsNullOrWhiteSpace(xml))
            {
                string markup = xml.Trim();
                if (markup.StartsWith("<?xml"))
                    markup = markup.Substring(markup.IndexOf("?>", StringComparison.Ordinal) + 2).Trim();
                if (markup.StartsWith("<" + RootNodeName))
                    document.LoadXml(markup);
                else
                    document.DocumentElement.InnerXml = markup;
            }
            ReadTags();
        }

        private void ReadTags()
        {
            ConditionTags.Clear();
            foreach (XmlElement tag in Document.DocumentElement.SelectNodes("ConditionTag").Cast<XmlElement>())
            {
                ConditionTags.Add(new ConditionTag
                {
                    Name = tag.GetAttribute("Name"),
                    BackgroundColor = tag.HasAttribute("BackgroundColor") ? tag.GetAttribute("BackgroundColor") : null,
                    Comment = tag.HasAttribute("Comment") ? tag.GetAttribute("Comment") : null
                });
            }
        }

        /// <summary>
        /// The long names ("Set.Tag") of the set's tags.
        /// </summary>
        public StringList CollectLongNames()
        {
            var names = new StringList();
            foreach (var tag in ConditionTags)
                names.Add(string.IsNullOrEmpty(Name) ? tag.Name : Name + "." + tag.Name);
            return names;
        }

        /// <summary>
        /// The colour of the named tag (its short name), def when it has none or is not here.
        /// </summary>
        public string LookupBackgroundColor(string tagName, string def)
        {
            var tag = ConditionTags.FirstOrDefault(t => string.Equals(t.Name, tagName, StringComparison.OrdinalIgnoreCase));
            return string.IsNullOrEmpty(tag?.BackgroundColor) ? def : tag.BackgroundColor;
        }

        /// <summary>
        /// Splits "Set.Tag" at its first dot into setName ("Set") and tagName ("Tag"); a name
        /// without a dot is all set name, and tagName is null.
        /// </summary>
        public static void SplitLongConditionTag(string longname, ref string setName, ref string tagName)
        {
            if (longname == null)
                return;
            int dot = longname.IndexOf('.');
            setName = dot < 0 ? longname : longname.Substring(0, dot);
            tagName = dot < 0 ? null : longname.Substring(dot + 1);
        }
    }
}
