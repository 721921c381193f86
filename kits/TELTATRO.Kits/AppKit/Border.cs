using System.Drawing;
using TELTATRO.CssKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The four edges of a box's border.
    /// </summary>
    public class Border
    {
        public BorderEdge Top { get; set; }
        public BorderEdge Right { get; set; }
        public BorderEdge Bottom { get; set; }
        public BorderEdge Left { get; set; }
    }

    /// <summary>
    /// The size and place of a box's background picture (background-size and -position).
    /// </summary>
    public static class Background
    {
        /// <summary>
        /// The picture's size: the given lengths (a percentage of the box), auto keeping the
        /// picture's proportions; with none its own size.
        /// </summary>
        public static SizeF GetBackgroundImageSize(Value sizeX, Value sizeY, SizeF box, Size image)
        {
            float width = Length(sizeX, box.Width);
            float height = Length(sizeY, box.Height);
            if (width <= 0 && height <= 0)
                return image;
            if (width <= 0)
                width = height * image.Width / image.Height;
            if (height <= 0)
                height = width * image.Height / image.Width;
            return new SizeF(width, height);
        }

        /// <summary>
        /// The picture's top-left corner in the box: lengths, or percentages that line up that
        /// point of the picture with that point of the box (50% centres it).
        /// </summary>
        public static PointF GetBackgroundImagePosition(Value positionX, Value positionY, SizeF box, SizeF image)
        {
            return new PointF(Position(positionX, box.Width - image.Width), Position(positionY, box.Height - image.Height));
        }

        private static float Length(Value value, float whole)
        {
            if (value == null || value.Unit == Unit.Token)
                return 0;
            return value.Unit == Unit.Percentage ? whole * value.NumberValue / 100 : value.GetPointValue();
        }

        private static float Position(Value value, float free)
        {
            if (value == null)
                return 0;
            if (value.Unit == Unit.Token)
            {
                switch (value.Token)
                {
                    case "center": return free / 2;
                    case "right":
                    case "bottom": return free;
                    default: return 0;
                }
            }
            return value.Unit == Unit.Percentage ? free * value.NumberValue / 100 : value.GetPointValue();
        }
    }

    public static class GraphicsHelper
    {
        public static RectangleF ToRectangleF(Rectangle rect) => new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

        public static Rectangle ToRectangle(RectangleF rect) => Rectangle.Round(rect);
    }
}
