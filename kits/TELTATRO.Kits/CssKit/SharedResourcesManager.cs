/*
 * Hands out shared System.Drawing fonts for the style previews: GetFont turns the CSS font weight,
 * font style and decorations into FontStyle flags and keeps one font per combination in a
 * dictionary. Each later request with the same inputs gets the same font object back. Dispose
 * releases every cached font and empties the dictionary, so fonts handed out earlier are disposed
 * along with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// A font as the style previews draw with it.
    /// </summary>
    public interface IFont
    {
        Font SystemFont { get; }
        float LineHeight { get; }
        bool Overline { get; }
    }

    /// <summary>
    /// Hands out fonts, one per family, size and style, shared until it is disposed.
    /// </summary>
    public partial class SharedResourcesManager : IDisposable
    {
        private readonly Dictionary<string, SharedFont> _fonts = new Dictionary<string, SharedFont>();

        public IFont GetFont(string family, float size, float lineHeight, string fontWeight, string fontStyle, bool underline, bool lineThrough, bool overline, object owner)
        {
            var style = System.Drawing.FontStyle.Regular;
            // "bold", "bolder" or a number of 600 or more gives Bold; e.g. "700" parses to 700 and
            // is bold, while "normal" or "lighter" stay Regular.
            if (fontWeight == "bold" || fontWeight == "bolder" || (int.TryParse(fontWeight, out int weight) && weight >= 600))
                style |= System.Drawing.FontStyle.Bold;
            if (fontStyle == "italic" || fontStyle == "oblique")
                style |= System.Drawing.FontStyle.Italic;
            if (underline)
                style |= System.Drawing.FontStyle.Underline;
            if (lineThrough)
                style |= System.Drawing.FontStyle.Strikeout;
            // The key holds every input that shapes the font, e.g. "Arial|10|14|Bold,
            // Italic|False".
            string key = string.Join("|", family, size, lineHeight, style, overline);
            if (!_fonts.TryGetValue(key, out SharedFont font))
            {
                // A size of 0 or less draws at 12pt, but the key keeps the size that was asked
                // for.
                font = new SharedFont(new Font(family, size <= 0 ? 12 : size, style, GraphicsUnit.Point), lineHeight, overline);
                _fonts[key] = font;
            }
            return font;
        }

        public void Dispose()
        {
            foreach (var font in _fonts.Values)
                font.SystemFont.Dispose();
            // Clearing the dictionary lets a later GetFont make new fonts instead of returning
            // disposed ones.
            _fonts.Clear();
        }

        private class SharedFont : IFont
        {
            public SharedFont(Font font, float lineHeight, bool overline)
            {
                SystemFont = font;
                LineHeight = lineHeight;
                Overline = overline;
            }

            public Font SystemFont { get; }
            public float LineHeight { get; }
            public bool Overline { get; }
        }
    }
}
