using System;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsKit
{
    /// <summary>
    /// Where an expression tree is laid out and drawn: the control (its font and width), the
    /// graphics, the pen and brush of the boxes, the tags' colour swatches and the position the
    /// next node goes to (X, Y; AcceptNode moves it past a node, to a new line of LineHeight when
    /// the control is full).
    /// </summary>
    public class ExpressionDisplayContext
    {
        public ExpressionDisplayContext(Control control, Graphics graphics, IConditionTagProvider provider = null)
        {
            Control = control;
            Graphics = graphics;
            Provider = provider;
            LineHeight = (int)Math.Ceiling(graphics.MeasureString("Xg", control.Font).Height) + 4;
        }

        public Control Control { get; }

        public Graphics Graphics { get; }

        public IConditionTagProvider Provider { get; }

        public int X { get; set; } = 2;

        public int Y { get; set; } = 2;

        public int LineHeight { get; set; }

        public int Spacing { get; set; } = 4;

        public Pen BorderPen { get; set; } = Pens.DarkGray;

        public Brush OperatorBrush { get; set; } = Brushes.LightSteelBlue;

        public Size ColorSize { get; set; } = new Size(10, 10);

        public int ColorSpacing { get; set; } = 3;

        /// <summary>
        /// Moves past the node (and the space after it); a node that does not fit the rest of the
        /// line goes to the start of the next.
        /// </summary>
        public void AcceptNode(Node node)
        {
            var bounds = node.Bounds;
            if (bounds.Right > Control.ClientSize.Width && bounds.X > 2)
            {
                Y += LineHeight + Spacing;
                bounds.Location = new Point(2, Y);
                node.Bounds = bounds;
            }
            X = bounds.Right + Spacing;
        }

        /// <summary>
        /// Paints the tag's colour (from the provider; white without one) in the rectangle.
        /// </summary>
        public void FillTagColor(string tag, Rectangle rect)
        {
            using (var brush = new SolidBrush(Provider?.GetConditionTagBackgroundColor(tag) ?? Color.White))
                Graphics.FillRectangle(brush, rect);
            Graphics.DrawRectangle(BorderPen, rect);
        }
    }
}
