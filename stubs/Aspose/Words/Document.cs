// Stand-in for Aspose.Words (see Aspose.Words.csproj): the document, its variables, saving and
// the licence (none is applied).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Words.Fields;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    /// <summary>
    /// The library licence: this stand-in applies none.
    /// </summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }

    public enum SaveFormat
    {
        Unknown,
        Doc,
        Docx,
        WordML,
        Pdf,
        Xps,
        Rtf,
        Html,
    }

    /// <summary>
    /// The document's variables (name to value), in the order read.
    /// </summary>
    public class VariableCollection : IEnumerable
    {
        internal readonly List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();

        public int Count => Items.Count;

        public string this[string name]
        {
            get => Items.FirstOrDefault(i => i.Key == name).Value;
            set
            {
                int at = Items.FindIndex(i => i.Key == name);
                if (at >= 0)
                {
                    Items[at] = new KeyValuePair<string, string>(name, value);
                }
                else
                {
                    Items.Add(new KeyValuePair<string, string>(name, value));
                }
            }
        }

        public void Add(string name, string value) => this[name] = value;

        public IEnumerator GetEnumerator() => Items.Select(i => new DictionaryEntry(i.Key, i.Value)).ToList().GetEnumerator();
    }

    public class CompatibilityOptions
    {
        /// <summary>
        /// The stand-in writes the same markup for every Word version.
        /// </summary>
        public void OptimizeFor(Settings.MsWordVersion version)
        {
        }
    }

    public class Document : CompositeNode
    {
        /// <summary>
        /// The package read, which saving writes back with the new content.
        /// </summary>
        internal byte[] Package { get; set; }

        public Document(string fileName)
            : this(File.ReadAllBytes(fileName))
        {
            OriginalFileName = fileName;
        }

        public Document(Stream stream)
            : this(ReadAll(stream))
        {
        }

        Document(byte[] package)
            : base(null)
        {
            Document = this;
            Package = package;
            DocxReader.Read(this, package);
        }

        static byte[] ReadAll(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        public override NodeType NodeType => NodeType.Document;

        public string OriginalFileName { get; private set; }

        public StyleCollection Styles { get; } = new StyleCollection();

        public VariableCollection Variables { get; } = new VariableCollection();

        public CompatibilityOptions CompatibilityOptions { get; } = new CompatibilityOptions();

        public bool TrackRevisions { get; set; }

        /// <summary>
        /// The formatting runs take when they set nothing themselves (the document defaults).
        /// </summary>
        internal Font DefaultFont { get; set; }

        internal Style DefaultCharacterStyle { get; set; }

        internal Dictionary<string, Style> StylesById { get; set; }

        /// <summary>
        /// The number of pages, counted from the page breaks (the stand-in makes no layout).
        /// </summary>
        public int PageCount => 1 + GetChildNodes(NodeType.Run, true).Items().Sum(r => ((Run)r).Text.Count(c => c == '\f'));

        public void UpdatePageLayout()
        {
        }

        /// <summary>
        /// Fields keep their results: the stand-in makes no layout to compute them from.
        /// </summary>
        public void UpdateFields()
        {
        }

        /// <summary>
        /// Smart tags are already unwrapped when the document is read.
        /// </summary>
        public void RemoveSmartTags()
        {
        }

        /// <summary>
        /// Neighbouring runs of a paragraph with the same formatting become one run.
        /// </summary>
        public int JoinRunsWithSameFormatting()
        {
            int joined = 0;
            foreach (Paragraph para in GetChildNodes(NodeType.Paragraph, true).Items())
            {
                Run previous = null;
                foreach (Node child in para.Children.ToList())
                {
                    if (child is Run run && previous != null && SameFormatting(previous.Font, run.Font))
                    {
                        previous.Text += run.Text;
                        para.RemoveChild(run);
                        joined++;
                    }
                    else
                    {
                        previous = child as Run;
                    }
                }
            }

            return joined;
        }

        static bool SameFormatting(Font a, Font b)
        {
            var keys = a.Values.Keys.Union(b.Values.Keys);
            return keys.All(k => Equals(Value(a, k), Value(b, k)));
        }

        static object Value(Font font, string name)
        {
            var property = typeof(Font).GetProperty(name);
            return property.GetValue(font);
        }

        /// <summary>
        /// Nodes by a path of the form "//NodeTypeName".
        /// </summary>
        public NodeList SelectNodes(string xpath)
        {
            string name = xpath.TrimStart('/');
            NodeType type = (NodeType)Enum.Parse(typeof(NodeType), name);
            return new NodeList(GetChildNodes(type, true).Items());
        }

        public void Save(string fileName)
        {
            Save(fileName, FormatOf(fileName));
        }

        public void Save(string fileName, SaveFormat format)
        {
            Save(fileName, new SaveOptions { SaveFormat = format });
        }

        public void Save(string fileName, SaveOptions options)
        {
            // Written in memory first: a format that is not written leaves no file.
            using (var content = new MemoryStream())
            {
                Save(content, options);
                File.WriteAllBytes(fileName, content.ToArray());
            }
        }

        public void Save(Stream stream, SaveFormat format)
        {
            Save(stream, new SaveOptions { SaveFormat = format });
        }

        public void Save(Stream stream, SaveOptions options)
        {
            switch (options.SaveFormat)
            {
                case SaveFormat.Docx:
                    DocxWriter.Write(this, stream);
                    break;
                case SaveFormat.Html:
                    TextWriters.WriteHtml(this, stream);
                    break;
                case SaveFormat.Rtf:
                    TextWriters.WriteRtf(this, stream);
                    break;
                case SaveFormat.WordML:
                    TextWriters.WriteWordML(this, stream);
                    break;
                default:
                    throw new NotSupportedException("The Aspose.Words stand-in does not write " + options.SaveFormat + ".");
            }
        }

        static SaveFormat FormatOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".doc": return SaveFormat.Doc;
                case ".htm":
                case ".html": return SaveFormat.Html;
                case ".rtf": return SaveFormat.Rtf;
                case ".xml": return SaveFormat.WordML;
                case ".pdf": return SaveFormat.Pdf;
                case ".xps": return SaveFormat.Xps;
                default: return SaveFormat.Docx;
            }
        }
    }
}

namespace Aspose.Words.Settings
{
    public enum MsWordVersion
    {
        Word2003,
        Word2007,
        Word2010,
        Word2013,
        Word2016,
    }
}

namespace Aspose.Words.Layout
{
    /// <summary>
    /// Pages of nodes. The stand-in makes no layout: a node's page counts the page breaks before it.
    /// </summary>
    public class LayoutCollector
    {
        readonly Document mDocument;

        public LayoutCollector(Document doc)
        {
            mDocument = doc;
        }

        public int GetStartPageIndex(Node node)
        {
            int page = 1;
            foreach (Node n in mDocument.GetChildNodes(NodeType.Any, true).Items())
            {
                if (n == node)
                {
                    return page;
                }

                if (n is Run run)
                {
                    page += run.Text.Count(c => c == '\f');
                }
            }

            return 0;
        }
    }
}

namespace Aspose.Words.Saving
{
    public enum OoxmlCompliance
    {
        Ecma376_2006,
        Iso29500_2008_Transitional,
        Iso29500_2008_Strict,
    }

    public enum HtmlOfficeMathOutputMode
    {
        Image,
        MathML,
        Text,
    }

    public class SaveOptions
    {
        public SaveFormat SaveFormat { get; set; }
    }

    /// <summary>
    /// Options for .docx. The stand-in writes transitional markup for every compliance.
    /// </summary>
    public class OoxmlSaveOptions : SaveOptions
    {
        public OoxmlSaveOptions()
        {
            SaveFormat = SaveFormat.Docx;
        }

        public OoxmlCompliance Compliance { get; set; }
    }

    public class HtmlSaveOptions : SaveOptions
    {
        public HtmlSaveOptions()
            : this(SaveFormat.Html)
        {
        }

        public HtmlSaveOptions(SaveFormat format)
        {
            SaveFormat = format;
        }

        public HtmlOfficeMathOutputMode OfficeMathOutputMode { get; set; }
    }
}
