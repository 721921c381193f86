using System.Drawing;

namespace TELTATRO.CssKit
{
    public partial struct CssColor
    {
        public static CssColor Empty => new CssColor();

        /// <summary>
        /// No colour at all (as Empty: a colour the text did not give).
        /// </summary>
        public bool IsNull => _color.IsEmpty;

        public byte A => _color.A;

        public Color RGBColor => _color;
    }
}
