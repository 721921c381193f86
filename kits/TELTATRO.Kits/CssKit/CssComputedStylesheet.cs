/*
 * Holds the rule sets of one or more stylesheets in source order and computes an element's style
 * from them. GetStyle first copies the inheritable properties from the parent's style, which it
 * computes by recursing up to the root. It then applies each matching rule set, ordered by the
 * specificity of its best-matching selector and then by source order, and applies the element's
 * style attribute last. Selector matching splits a selector into compounds and combinators and
 * walks from the last compound up through the node's ancestors. CssComputedStyle holds the
 * resulting property map and reads it as typed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// The rule sets of a cascade of stylesheets, and the style they give an element: matching
    /// selectors (type, class, id, descendant and child combinators) applied by specificity and
    /// order, with the inherited properties taken from the parent.
    /// </summary>
    public partial class CssComputedStylesheet
    {
        /// <summary>
        /// Only these properties pass from a parent's computed style to its children; any other
        /// property starts unset on each element.
        /// </summary>
        private static readonly HashSet<string> Inherited = new HashSet<string>
        {
            "color", "font-family", "font-size", "font-style", "font-weight", "line-height", "text-align", "text-indent", "text-decoration"
        };

        /// <summary>
        /// Rule sets of all linked stylesheets, in stylesheet order; the index breaks ties when two
        /// rules have the same specificity.
        /// </summary>
        private readonly List<CssRulesetItem> _rules = new List<CssRulesetItem>();

        public CssComputedStylesheet()
        {
        }

        /// <summary>
        /// The rules of the stylesheet at the url.
        /// </summary>
        public CssComputedStylesheet(IUrl stylesheet)
        {
            var sheet = new CssStylesheet();
            // When loading fails the rule list stays empty, and the exception goes only to this
            // temporary sheet's ExecContext.
            if (sheet.TryLoad(stylesheet))
            {
                var links = new CssStylesheetLinkList();
                links.Add(new CssStylesheetLink(sheet));
                Compute(links);
            }
        }

        public EditorBehavior EditorBehavior { get; set; }

        public IReadOnlyList<CssRulesetItem> Rules => _rules;

        /// <summary>
        /// Takes the rule sets of the stylesheets, in their order.
        /// </summary>
        public void Compute(CssStylesheetLinkList links)
        {
            // Replaces rather than appends, so rules from an earlier Compute are dropped.
            _rules.Clear();
            foreach (var link in links)
                _rules.AddRange(link.Stylesheet.Items.OfType<CssRulesetItem>());
        }

        /// <summary>
        /// The rule sets with a selector for the tag (alone or with classes: "p", "p.note").
        /// </summary>
        public void CollectRules(string tag, List<CssRulesetItem> rules, bool withDescendants)
        {
            foreach (var rule in _rules)
            {
                // Only the last compound's tag is compared, exactly and with case: "div p.note"
                // counts for "p", and ".note" counts for no tag. Without withDescendants any
                // selector holding a space is left out, so "div p" and "div > p" are skipped.
                if (rule.Selectors.Any(s => TagOf(LastCompound(s)) == tag && (withDescendants || !s.Contains(' '))))
                    rules.Add(rule);
            }
        }

        /// <summary>
        /// The class names that selectors give the tag ("p.note" gives "note").
        /// </summary>
        public void CollectClasses(string tag, StringList classes)
        {
            foreach (var rule in _rules)
            {
                foreach (string selector in rule.Selectors)
                {
                    string compound = LastCompound(selector);
                    if (TagOf(compound) != tag)
                        continue;
                    // Each class name after a dot in the last compound: "p.note.wide" gives "note"
                    // and "wide".
                    foreach (Match match in Regex.Matches(compound, @"\.([-_a-zA-Z0-9\u0080-\uFFFF]+)"))
                        classes.AddUnique(match.Groups[1].Value);
                }
            }
        }

        /// <summary>
        /// The element's style.
        /// </summary>
        public CssComputedStyle GetStyle(XmlNode node)
        {
            var parent = node.ParentNode as XmlElement;
            // Each call recomputes the whole ancestor chain, stopping where ParentNode is not an
            // element.
            var inherited = parent != null ? GetStyle(parent) : null;
            var style = new CssComputedStyle();
            if (inherited != null)
            {
                foreach (var pair in inherited.Properties.Where(p => Inherited.Contains(p.Key)))
                    style.Properties[pair.Key] = pair.Value;
            }
            // The elements' own defaults, which the stylesheet's rules may override.
            if (node.Name == "u" || node.Name == "ins" || (node.Name == "a" && (node as XmlElement)?.HasAttribute("href") == true))
                style.Properties["text-decoration"] = "underline";
            // Each entry is (specificity, source index, rule); a rule with several matching
            // selectors counts at the highest of their specificities.
            var applied = new List<Tuple<int, int, CssRulesetItem>>();
            for (int order = 0; order < _rules.Count; order++)
            {
                int best = -1;
                foreach (string selector in _rules[order].Selectors)
                {
                    if (Matches(selector, node))
                        best = Math.Max(best, Specificity(selector));
                }
                if (best >= 0)
                    applied.Add(Tuple.Create(best, order, _rules[order]));
            }
            // Applied in ascending order so later writes win: higher specificity beats lower, and
            // at equal specificity the later rule wins. With "p" (1, index 0) and ".note" (100,
            // index 1), the color from .note overrides the one from p.
            foreach (var rule in applied.OrderBy(a => a.Item1).ThenBy(a => a.Item2))
            {
                foreach (var declaration in rule.Item3.Declarations)
                    style.Properties[declaration.Key] = declaration.Value;
            }
            // The style attribute goes last, so it overrides every rule.
            ApplyLocalStyle(node, style);
            return style;
        }

        private static string LastCompound(string selector)
        {
            // Splits on child combinators and white space: "div > p.note" gives "p.note".
            var parts = Regex.Split(selector.Trim(), @"\s*>\s*|\s+");
            return parts[parts.Length - 1];
        }

        private static string TagOf(string compound)
        {
            // The leading name, keeping colons and backslashes: "p.note" gives "p", ".note" gives
            // "", and "m\:mi" gives "m:mi" once the escape is removed.
            var match = Regex.Match(compound, @"^[-_a-zA-Z0-9:\\]+");
            return match.Success ? match.Value.Replace("\\:", ":") : string.Empty;
        }

        private static int Specificity(string selector)
        {
            int ids = Regex.Matches(selector, @"#").Count;
            int classes = Regex.Matches(selector, @"\.|\[|:(?!:)").Count;
            int types = Regex.Matches(selector, @"(^|[\s>+~])[a-zA-Z]").Count;
            // '#' counts ids; '.', '[' and a ':' not followed by another ':' count classes; a
            // letter at the start or after a combinator counts a type. "div p.note" gives 0, 1 and
            // 2, so 102.
            return ids * 10000 + classes * 100 + types;
        }

        private static bool Matches(string selector, XmlNode node)
        {
            // The capturing split keeps combinators as tokens, so compounds sit at even indexes:
            // "div > p" gives "div", " > ", "p".
            var tokens = Regex.Split(selector.Trim(), @"(\s*>\s*|\s+)").Where(t => t.Length > 0).ToList();
            return MatchFrom(tokens, tokens.Count - 1, node);
        }

        private static bool MatchFrom(List<string> tokens, int index, XmlNode node)
        {
            if (!MatchesCompound(tokens[index], node))
                return false;
            if (index == 0)
                return true;
            // A descendant combinator is white space and trims to an empty string, so only ">"
            // limits the search to the parent.
            bool child = tokens[index - 1].Trim() == ">";
            for (var ancestor = node.ParentNode as XmlElement; ancestor != null; ancestor = ancestor.ParentNode as XmlElement)
            {
                // Tries each ancestor outward, backtracking when the earlier compounds fail from
                // there; with a child combinator only the parent is tried.
                if (MatchFrom(tokens, index - 2, ancestor))
                    return true;
                if (child)
                    return false;
            }
            return false;
        }

        private static bool MatchesCompound(string compound, XmlNode node)
        {
            string tag = TagOf(compound);
            // Here the tag is compared without case, and an empty tag (as in "#x" or ".note")
            // matches any name.
            if (tag.Length > 0 && tag != "*" && !string.Equals(tag, node.Name, StringComparison.OrdinalIgnoreCase))
                return false;
            var element = node as XmlElement;
            var classes = (element?.GetAttribute("class") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (Match match in Regex.Matches(compound, @"([.#])([-_a-zA-Z0-9\u0080-\uFFFF]+)"))
            {
                if (match.Groups[1].Value == "." && !classes.Contains(match.Groups[2].Value))
                    return false;
                // Every class and id in the compound must be present: ".a.b" needs both classes in
                // the space-separated class attribute.
                if (match.Groups[1].Value == "#" && element?.GetAttribute("id") != match.Groups[2].Value)
                    return false;
            }
            // A compound holding '[' or an unescaped ':' does not match unless its tag itself
            // holds a colon, as the escaped prefix in "m\:mi" does.
            return !Regex.IsMatch(compound, @"[\[:](?!.*\\:)") || tag.Contains(":");
        }
    }

    /// <summary>
    /// How an editor treats a computed stylesheet (which stylesheet it edits).
    /// </summary>
    public class EditorBehavior
    {
        public EditorBehavior(CssComputedStylesheet stylesheet)
        {
            Stylesheet = stylesheet;
        }

        public CssComputedStylesheet Stylesheet { get; }
    }

    /// <summary>
    /// The properties an element ends up with, read as typed values.
    /// </summary>
    public class CssComputedStyle
    {
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Null for an unset property.
        /// </summary>
        public string this[string property] => Properties.TryGetValue(property, out string value) ? value : null;

        public CssColor Color => CssColor.FromCssString(this["color"]);
        public CssColor BackgroundColor => CssColor.FromCssString(this["background-color"]);
        public Value MarginLeft => Value.Parse(this["margin-left"]);
        public Value MarginRight => Value.Parse(this["margin-right"]);
        public Value TextIndent => Value.Parse(this["text-indent"]);
        public Value FontSize => Value.Parse(this["font-size"]);
        public Value LineHeight => Value.Parse(this["line-height"]);
        public Value Height => Value.Parse(this["height"]);
        public string FontWeight => this["font-weight"];
        public string FontStyle => this["font-style"];

        /// <summary>
        /// The first family of font-family, without quotes.
        /// </summary>
        public string FontFamily1 => this["font-family"]?.Split(',')[0].Trim().Trim('"', '\'');

        /// <summary>
        /// A substring test on the whole value, so "underline overline" sets both flags.
        /// </summary>
        public bool TextDecorationUnderline => (this["text-decoration"] ?? string.Empty).Contains("underline");
        public bool TextDecorationLineThrough => (this["text-decoration"] ?? string.Empty).Contains("line-through");
        public bool TextDecorationOverline => (this["text-decoration"] ?? string.Empty).Contains("overline");

        public CssTextAlign TextAlign
        {
            get
            {
                // Case-insensitive parse; an unset or unknown value leaves the enum's zero value.
                Enum.TryParse(this["text-align"], true, out CssTextAlign align);
                return align;
            }
        }
    }
}
