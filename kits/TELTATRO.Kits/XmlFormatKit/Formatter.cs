/*
 * Renders format strings with brace commands into HTML for cross-references and auto-numbers.
 * Format and FormatAutoNumber each hand Render a callback that writes their own commands. Render
 * encodes plain text, opens and closes the b, i and u styles, and writes unknown commands back as
 * literal text. Numbers are read from the CounterManager instances under CounterName; this class
 * only reads them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace TELTATRO.XmlFormatKit
{
    /// <summary>
    /// Numbers by counter name.
    /// </summary>
    public class CounterManager
    {
        private readonly Dictionary<string, int> _counters = new Dictionary<string, int>();

        public int Get(string name)
        {
            // A counter never set reads as 0, and Set overwrites without any check.
            return _counters.TryGetValue(name, out int value) ? value : 0;
        }

        public void Set(string name, int value)
        {
            _counters[name] = value;
        }
    }

    /// <summary>
    /// Turns cross-reference and auto-number formats (text with {command}s, see XmlFormats)
    /// into HTML: text is encoded, {b}/{i}/{u} open and {/b}/{/i}/{/u} close styles, the text
    /// commands give the target's texts and the number commands its numbers. An unknown command
    /// stays as it is.
    /// </summary>
    public class Formatter
    {
        /// <summary>
        /// Matches {name} or {/name} with no braces inside; group 1 is the slash and group 2 the
        /// name, which may be empty or hold spaces.
        /// </summary>
        private static readonly Regex Command = new Regex(@"\{(/?)([^{}]*)\}");
        private static readonly HashSet<string> Styles = new HashSet<string> { "b", "i", "u" };

        public CounterManager CounterManager { get; set; }
        public CounterManager SectionCounterManager { get; set; }
        public CounterManager ChapterCounterManager { get; set; }
        public CounterManager GlobalCounterManager { get; set; }

        /// <summary>
        /// The counter the auto-number commands step (the paragraph style's).
        /// </summary>
        public string CounterName { get; set; } = "default";

        /// <summary>
        /// The target's texts; a preview shows these.
        /// </summary>
        public string ParagraphText { get; set; } = "Paragraph Text";
        public string Title { get; set; } = "Topic Title";
        public string AutoNumber { get; set; } = "1.";
        public int Page { get; set; } = 1;

        public string Format(string format)
        {
            return Render(format, (name, html) =>
            {
                switch (name)
                {
                    case "paratext": html.Append(WebUtility.HtmlEncode(ParagraphText)); return true;
                    case "title": html.Append(WebUtility.HtmlEncode(Title)); return true;
                    case "autonum": html.Append(WebUtility.HtmlEncode(AutoNumber)); return true;
                    // Page is a number, so it is appended without encoding.
                    case "page": html.Append(Page); return true;
                    case "pagetext": html.Append("on page ").Append(Page); return true;
                }
                return false;
            });
        }

        /// <summary>
        /// The auto-number of a paragraph: each number command shows the paragraph's counter (as
        /// its caller stepped it; 1 for one not stepped yet) in its style.
        /// </summary>
        public string FormatAutoNumber(string format)
        {
            // A missing manager, an unset counter or a value below 1 all give 1, so Letters and
            // Roman always get a positive number.
            int value = Math.Max(1, CounterManager?.Get(CounterName) ?? 0);
            return Render(format, (name, html) =>
            {
                switch (name)
                {
                    case "n": html.Append(value); return true;
                    case "a": html.Append(Letters(value).ToLowerInvariant()); return true;
                    case "A": html.Append(Letters(value)); return true;
                    case "r": html.Append(Roman(value).ToLowerInvariant()); return true;
                    case "R": html.Append(Roman(value)); return true;
                    case "chapter": html.Append(Math.Max(1, ChapterCounterManager?.Get(CounterName) ?? 0)); return true;
                    case "section": html.Append(Math.Max(1, SectionCounterManager?.Get(CounterName) ?? 0)); return true;
                }
                return false;
            });
        }

        private static string Render(string format, Func<string, StringBuilder, bool> command)
        {
            var html = new StringBuilder();
            var open = new Stack<string>();
            int at = 0;
            format = format ?? string.Empty;
            foreach (Match match in Command.Matches(format))
            {
                // Text between commands is HTML-encoded, so a '<' in the format shows as text.
                html.Append(WebUtility.HtmlEncode(format.Substring(at, match.Index - at)));
                at = match.Index + match.Length;
                string name = match.Groups[2].Value;
                bool close = match.Groups[1].Length > 0;
                // Only b, i and u are styles. An unknown command, or any closing form that does
                // not close an open style, is written back encoded exactly as typed.
                if (Styles.Contains(name) && !close)
                {
                    html.Append('<').Append(name).Append('>');
                    open.Push(name);
                }
                else if (Styles.Contains(name) && close && open.Contains(name))
                {
                    // Closing a style also closes every style opened after it, so "{b}x{i}y{/b}z"
                    // gives "<b>x<i>y</i></b>z".
                    while (open.Count > 0)
                    {
                        string top = open.Pop();
                        html.Append("</").Append(top).Append('>');
                        if (top == name)
                            break;
                    }
                }
                else if (close || !command(name, html))
                    html.Append(WebUtility.HtmlEncode(match.Value));
            }
            html.Append(WebUtility.HtmlEncode(format.Substring(at)));
            // Styles still open at the end are closed in reverse order, keeping the HTML balanced.
            while (open.Count > 0)
                html.Append("</").Append(open.Pop()).Append('>');
            return html.ToString();
        }

        private static string Letters(int value)
        {
            string letters = string.Empty;
            // Bijective base 26: 1 is A, 26 is Z, 27 is AA; for 28, (28-1)%26 gives B, then 27/26
            // = 1 gives A, so the result is AB.
            for (; value > 0; value = (value - 1) / 26)
                letters = (char)('A' + (value - 1) % 26) + letters;
            return letters;
        }

        private static string Roman(int value)
        {
            // Greedy subtraction from the largest value, with the subtractive pairs listed, so
            // 1994 becomes M, CM, XC, IV, giving MCMXCIV.
            var numerals = new[] { (1000, "M"), (900, "CM"), (500, "D"), (400, "CD"), (100, "C"), (90, "XC"), (50, "L"), (40, "XL"), (10, "X"), (9, "IX"), (5, "V"), (4, "IV"), (1, "I") };
            var roman = new StringBuilder();
            foreach (var (number, numeral) in numerals)
            {
                for (; value >= number; value -= number)
                    roman.Append(numeral);
            }
            return roman.ToString();
        }
    }
}
