using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.XmlTableStyleKit
{
    /// <summary>
    /// A table stylesheet. In memory it is a TableStyle element (the whole table's settings as
    /// attributes) with HeadStyles, BodyStyles, FootStyles and ColumnStyles holding Style
    /// elements (Name, Color, BackgroundColor, FontFamily, Separator..., Border...); on disk it is
    /// a CSS file that starts with a /*&lt;meta Version="1" /&gt;*/ comment and has a rule for the
    /// table and one for each style, whose classes TableFactory gives a table's rows and columns
    /// ("TableStyle-Name-Body-Body1").
    /// </summary>
    public class XmlTableStyle
    {
        private static readonly Dictionary<string, string> Properties = new Dictionary<string, string>
        {
            { "BackgroundColor", "background-color" },
            { "Color", "color" },
            { "FontFamily", "font-family" },
            { "FontSize", "font-size" },
            { "FontStyle", "font-style" },
            { "FontWeight", "font-weight" }
        };

        private static readonly string[] Sections = { "HeadStyles", "BodyStyles", "FootStyles", "ColumnStyles" };

        public IUrl SourceUrl { get; set; }

        public XmlDocument Document { get; private set; }

        public XmlElement RootNode => Document?.DocumentElement;
        public XmlNode HeadStyles => RootNode?.SelectSingleNode("HeadStyles");
        public XmlNode BodyStyles => RootNode?.SelectSingleNode("BodyStyles");
        public XmlNode FootStyles => RootNode?.SelectSingleNode("FootStyles");
        public XmlNode ColumnStyles => RootNode?.SelectSingleNode("ColumnStyles");

        /// <summary>
        /// The name the style's classes carry: the file's name.
        /// </summary>
        public string Name => SourceUrl?.GetFileName() ?? RootNode?.GetAttribute("Name");

        public void Load(XmlDocument document)
        {
            Document = document;
        }

        /// <summary>
        /// Reads the table stylesheet (CSS) at the url.
        /// </summary>
        public void Load(IUrl url)
        {
            SourceUrl = url;
            var document = new XmlDocument();
            document.LoadXml("<TableStyle><ColumnStyles/><BodyStyles/><HeadStyles/><FootStyles/></TableStyle>");
            Document = document;
            string prefix = ".TableStyle-" + Name;
            foreach (var rule in CssParser.Parse(File.ReadAllText(url.ToFileSystemPath())).OfType<CssRulesetItem>())
            {
                var match = Regex.Match(rule.SelectorString, @"\.TableStyle-[^\s.]+?-(Head|Body|Foot|Column)-([-_a-zA-Z0-9]+)$");
                XmlElement target;
                if (match.Success)
                {
                    target = document.CreateElement("Style");
                    target.SetAttribute("Name", match.Groups[2].Value);
                    document.DocumentElement.SelectSingleNode(match.Groups[1].Value + "Styles").AppendChild(target);
                }
                else if (rule.SelectorString.StartsWith("table" + prefix) || rule.SelectorString == "table")
                    target = document.DocumentElement;
                else
                    continue;
                foreach (var declaration in rule.Declarations)
                    target.SetAttribute(AttributeOf(declaration.Key), declaration.Value.Trim());
            }
        }

        public bool TryLoad(IUrl url)
        {
            try
            {
                Load(url);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the stylesheet (CSS) to the stream.
        /// </summary>
        public void Save(Stream stream)
        {
            var text = new StringBuilder();
            text.Append("/*<meta Version=\"1\" />*/\n\n");
            string table = "table.TableStyle-" + Name;
            text.Append(Rule(table, RootNode));
            foreach (string section in Sections)
            {
                string kind = section.Substring(0, section.Length - "Styles".Length);
                foreach (XmlElement style in RootNode.SelectSingleNode(section)?.SelectNodes("Style") ?? (XmlNodeList)new XmlDocument().ChildNodes)
                    text.Append(Rule(string.Format("{0} .TableStyle-{1}-{2}-{3}", table, Name, kind, style.GetAttribute("Name")), style));
            }
            var bytes = new UTF8Encoding(false).GetBytes(text.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The style names of a section ("BodyStyles"), in order.
        /// </summary>
        public List<string> GetStyleNames(string section)
        {
            return (RootNode?.SelectSingleNode(section)?.SelectNodes("Style").Cast<XmlElement>() ?? Enumerable.Empty<XmlElement>())
                .Select(style => style.GetAttribute("Name")).Where(name => name.Length > 0).ToList();
        }

        private static string Rule(string selector, XmlElement element)
        {
            var text = new StringBuilder();
            text.Append(selector).Append("\n{\n");
            foreach (XmlAttribute attribute in element.Attributes)
            {
                if (attribute.Name != "Name")
                    text.Append('\t').Append(PropertyOf(attribute.Name)).Append(": ").Append(attribute.Value).Append(";\n");
            }
            return text.Append("}\n\n").ToString();
        }

        /// <summary>
        /// "BackgroundColor" gives background-color, "BorderLeftStyle" border-left-style, and the
        /// settings CSS has no property for an mc- property ("SeparatorColor": mc-separator-color).
        /// </summary>
        private static string PropertyOf(string attribute)
        {
            if (Properties.TryGetValue(attribute, out string property))
                return property;
            string kebab = Regex.Replace(attribute, "(?<!^)([A-Z])", "-$1").ToLowerInvariant();
            return attribute.StartsWith("Border") ? kebab : "mc-" + kebab;
        }

        private static string AttributeOf(string property)
        {
            var known = Properties.FirstOrDefault(pair => pair.Value == property);
            if (known.Key != null)
                return known.Key;
            string name = property.StartsWith("mc-") ? property.Substring(3) : property;
            return string.Concat(name.Split('-').Where(part => part.Length > 0).Select(part => char.ToUpperInvariant(part[0]) + part.Substring(1)));
        }
    }
}
