using System;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The condition tags that apply to a project file as a whole: those on its root element
    /// (the conditions attribute, "Set.Tag" separated by ',' or ';').
    /// </summary>
    public class ConditionComputer : IDisposable
    {
        public ConditionComputer(CatapultProject project, object owner, IUrl masterStylesheet, CssStylesheetsCache stylesheetsCache)
        {
            Project = project;
        }

        public CatapultProject Project { get; }

        /// <summary>
        /// The file's tags; empty for a file without any or one that is not XML.
        /// </summary>
        public StringList TryGetAllConditionsForFile(IUrl file)
        {
            var tags = new StringList();
            try
            {
                using (var reader = XmlReader.Create(file.ToFileSystemPath(), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    reader.MoveToContent();
                    if (reader.NodeType == XmlNodeType.Element && reader.MoveToFirstAttribute())
                    {
                        do
                        {
                            if (reader.LocalName == "conditions")
                                tags.AddRange(reader.Value.Split(',', ';').Select(t => t.Trim()).Where(t => t.Length > 0));
                        }
                        while (reader.MoveToNextAttribute());
                    }
                }
            }
            catch (Exception)
            {
            }
            return tags;
        }

        public void Dispose()
        {
        }
    }
}
