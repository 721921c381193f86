using System;
using System.Collections.Generic;

namespace TELTATRO.HtmlKit
{
    /// <summary>
    /// What HTML makes of a tag: a block (starts its own box: p, h1, li, table, ...) or an inline
    /// element (runs in the text: a, b, em, code, span, ...).
    /// </summary>
    public static class HtmlTagHelper
    {
        private static readonly HashSet<string> BlockTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "address", "article", "aside", "blockquote", "caption", "dd", "details", "dialog", "div", "dl", "dt",
            "fieldset", "figcaption", "figure", "footer", "form", "h1", "h2", "h3", "h4", "h5", "h6", "header",
            "hgroup", "hr", "li", "main", "nav", "ol", "p", "pre", "section", "summary", "table", "tbody", "td",
            "tfoot", "th", "thead", "tr", "ul"
        };

        private static readonly HashSet<string> InlineTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "a", "abbr", "b", "bdi", "bdo", "big", "br", "cite", "code", "data", "del", "dfn", "em", "i", "img",
            "ins", "kbd", "label", "mark", "q", "s", "samp", "small", "span", "strike", "strong", "sub", "sup",
            "time", "tt", "u", "var", "wbr"
        };

        public static bool IsBlockTag(string tag)
        {
            return tag != null && BlockTags.Contains(tag);
        }

        public static bool IsInlineTag(string tag)
        {
            return tag != null && InlineTags.Contains(tag);
        }
    }
}
