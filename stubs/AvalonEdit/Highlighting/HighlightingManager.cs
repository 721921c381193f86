// Stands in for AvalonEdit's highlighting definitions and manager (as TELTATRO.AvalonEditKit
// carries them), with the product's helpers that map CSS language names (the "language" a code
// snippet names) to definitions: named definitions only, they colour nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TELTATRO.AvalonEditKit.Highlighting
{
    public interface IHighlightingDefinition
    {
        string Name { get; }
    }

    public class HighlightingDefinition : IHighlightingDefinition
    {
        public HighlightingDefinition(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The definitions AvalonEdit ships with.
    /// </summary>
    public class HighlightingManager
    {
        public static HighlightingManager Instance { get; } = new HighlightingManager();

        public ReadOnlyCollection<IHighlightingDefinition> HighlightingDefinitions { get; } = new ReadOnlyCollection<IHighlightingDefinition>(
            new[] { "XmlDoc", "C#", "JavaScript", "HTML", "ASP/XHTML", "Boo", "Coco", "CSS", "C++", "Java", "Patch", "PowerShell", "PHP", "Python", "TeX", "TSQL", "VB", "XML", "MarkDown" }
                .Select(name => (IHighlightingDefinition)new HighlightingDefinition(name)).ToList());

        public IHighlightingDefinition GetDefinition(string name)
        {
            return HighlightingDefinitions.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The "(default)" entry of a language list: the project's default language, by name.
    /// </summary>
    public class McDefaultHighlightingWrapper : IHighlightingDefinition
    {
        public McDefaultHighlightingWrapper(string defaultLanguage)
        {
            DefaultLanguage = defaultLanguage;
        }

        public string DefaultLanguage { get; }

        public string Name => string.IsNullOrEmpty(DefaultLanguage) ? "(default)" : "(default: " + DefaultLanguage + ")";
    }

    /// <summary>
    /// Maps the CSS language names of code snippets to highlighting definitions and back.
    /// </summary>
    public static class McHighlightingManager
    {
        private static readonly Dictionary<string, string> CssNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "csharp", "C#" }, { "javascript", "JavaScript" }, { "html", "HTML" }, { "aspx", "ASP/XHTML" }, { "boo", "Boo" },
            { "coco", "Coco" }, { "css", "CSS" }, { "cpp", "C++" }, { "java", "Java" }, { "patch", "Patch" },
            { "powershell", "PowerShell" }, { "php", "PHP" }, { "python", "Python" }, { "tex", "TeX" }, { "sql", "TSQL" },
            { "vb", "VB" }, { "xml", "XML" }, { "markdown", "MarkDown" }, { "xmldoc", "XmlDoc" }
        };

        /// <summary>
        /// The definition for a CSS language name (or a definition's own name); null for none.
        /// </summary>
        public static IHighlightingDefinition GetDefinition(string cssLanguageName)
        {
            if (string.IsNullOrEmpty(cssLanguageName))
                return null;
            return HighlightingManager.Instance.GetDefinition(CssNames.TryGetValue(cssLanguageName, out string name) ? name : cssLanguageName);
        }

        public static string GetCssLanguageName(IHighlightingDefinition definition)
        {
            if (definition == null)
                return null;
            var pair = CssNames.FirstOrDefault(p => p.Value == definition.Name);
            return pair.Key ?? definition.Name.ToLowerInvariant();
        }
    }
}
