using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// One item of a stylesheet, in source order: a comment, a rule set or another statement.
    /// </summary>
    public abstract class CssItem
    {
        /// <summary>
        /// The item as stylesheet text.
        /// </summary>
        public abstract string ToCssString();

        /// <summary>
        /// The item's text without any white space, to compare items by.
        /// </summary>
        public string ToFlatString()
        {
            return new string(ToCssString().Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        public override string ToString() => ToCssString();
    }

    /// <summary>
    /// A comment; Source is its whole text with the "/*" and "*/".
    /// </summary>
    public class CssCommentItem : CssItem
    {
        public string Source { get; set; }

        public override string ToCssString() => Source ?? string.Empty;
    }

    /// <summary>
    /// A statement kept as it is (an @-rule such as @media with its block).
    /// </summary>
    public class CssRawItem : CssItem
    {
        public string Text { get; set; }

        public override string ToCssString() => Text ?? string.Empty;
    }

    /// <summary>
    /// Selectors with their declarations: "h1, p.note { color: red; }".
    /// </summary>
    public partial class CssRulesetItem : CssItem
    {
        public string SelectorString { get; set; }

        /// <summary>
        /// The declarations, property names in lower case, in order.
        /// </summary>
        public List<KeyValuePair<string, string>> Declarations { get; } = new List<KeyValuePair<string, string>>();

        public IEnumerable<string> Selectors => SelectorString.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);

        public string GetValue(string property)
        {
            var found = Declarations.LastOrDefault(d => d.Key == property);
            return found.Key == null ? null : found.Value;
        }

        public void SetValue(string property, string value)
        {
            Declarations.RemoveAll(d => d.Key == property);
            Declarations.Add(new KeyValuePair<string, string>(property, value));
        }

        public override string ToCssString()
        {
            var text = new StringBuilder();
            text.Append(SelectorString).Append("\n{\n");
            foreach (var declaration in Declarations)
                text.Append('\t').Append(declaration.Key).Append(": ").Append(declaration.Value).Append(";\n");
            text.Append('}');
            return text.ToString();
        }
    }
}
