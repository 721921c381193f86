/*
 * Holds an optional CSS length and paints it inside a drawn border. Clicking builds a new context
 * menu from the fixed Lengths list and opens it under the control; picking an entry sets Value,
 * which repaints and raises TextChanged. Text and Value share one field: empty input is stored as
 * null, and Text reads null back as an empty string. While Value is null, painting shows
 * DefaultValue in gray.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.AppKit;

namespace TELTATRO.ControlsKit
{
    /// <summary>
    /// A flat button that shows a CSS length ("1em", "12pt") and drops down the common lengths
    /// to pick from; Value (and Text) is the length, null for the default one.
    /// </summary>
    public class CssLengthFlatDropDownButton : Control
    {
        private static readonly string[] Lengths = { "0", "1px", "0.5em", "1em", "2em", "6pt", "12pt", "0.25in", "0.5in" };
        private string _value;

        public CssLengthFlatDropDownButton()
        {
            // ResizeRedraw repaints the whole control on resize, because the border is drawn from
            // the current Width and Height. Double buffering avoids flicker while it repaints.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public string Value
        {
            get { return _value; }
            set
            {
                // Empty strings become null, so "no length" has a single form that OnPaint and
                // Text both test for.
                _value = string.IsNullOrEmpty(value) ? null : value;
                Invalidate();
                // TextChanged is raised on every set, even when the value is unchanged, because
                // Text is derived from Value.
                OnTextChanged(EventArgs.Empty);
            }
        }

        public override string Text
        {
            get { return Value ?? string.Empty; }
            // Setting Text goes through Value, so setting "" through Text also stores null.
            set { Value = value; }
        }

        /// <summary>
        /// The length shown while Value is null.
        /// </summary>
        public string DefaultValue { get; set; }

        // The flat button's look, as the designer sets it.
        public Image AltHotImage { get; set; }
        public bool AlwaysUseAltHotState { get; set; }
        public Color BorderColor { get; set; } = Color.DarkGray;
        public int BorderWidth { get; set; } = 1;
        public CheckState Checked { get; set; }
        public Image DisabledImage { get; set; }
        public bool DrawChecked { get; set; }
        public bool EnableDropDownIcon { get; set; }
        public bool HighlightHot { get; set; }
        public Image HotImage { get; set; }
        public Image Image { get; set; }
        public int ImageIndex { get; set; }
        public ImageList ImageList { get; set; }
        public bool RotateImageOnChecked { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
        public bool UseAltHotState { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A new menu is built on each click and shown at (0, Height), just below the control's
            // bottom-left corner.
            var menu = new ContextMenuStrip();
            foreach (string length in Lengths)
                menu.Items.Add(length, null, (o, args) => Value = ((ToolStripItem)o).Text);
            menu.Show(this, new Point(0, Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(BorderColor, BorderWidth))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            // Gray text marks the DefaultValue fallback. When both values are null, no text is
            // drawn.
            TextRenderer.DrawText(e.Graphics, Value ?? DefaultValue ?? string.Empty, Font, ClientRectangle, Value == null ? SystemColors.GrayText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
