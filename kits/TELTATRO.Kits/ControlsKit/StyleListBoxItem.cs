using System.Drawing;
using TELTATRO.CssKit;

namespace TELTATRO.ControlsKit
{
    /// <summary>
    /// An entry of a style list: the style's name drawn in its font, colours, margins and
    /// alignment.
    /// </summary>
    public class StyleListBoxItem
    {
        public StyleListBoxItem(string name, bool isDefault, bool isEnabled)
        {
            Name = name;
            IsDefault = isDefault;
            IsEnabled = isEnabled;
        }

        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public bool IsEnabled { get; set; }
        public Font Font { get; set; }
        public IFont FontInterface { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int TextIndent { get; set; }
        public TextAlignment TextAlign { get; set; }

        /// <summary>
        /// Entries are equal when they name the same style.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is StyleListBoxItem other && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
