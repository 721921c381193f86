// Stand-in for Aspose.Slides (see Aspose.Slides.csproj): colours, fills, lines and hyperlinks.
using System.Collections.Generic;
using System.Drawing;

namespace Aspose.Slides
{
    public interface IColorFormat
    {
        Color Color { get; set; }
        ColorType ColorType { get; }
    }

    public class ColorFormat : IColorFormat
    {
        private Color _color;

        public Color Color
        {
            get { return _color; }
            // Any assigned colour marks the format as RGB; unlike Aspose's ColorFormat, this stub
            // keeps no scheme or preset colour, so only plain RGB values with their alpha reach
            // the saved file.
            set { _color = value; ColorType = ColorType.RGB; }
        }

        public ColorType ColorType { get; private set; }
    }

    public class GradientStop
    {
        public GradientStop(float position, Color color)
        {
            Position = position;
            Color = color;
        }

        public float Position { get; }
        public Color Color { get; }
    }

    public class GradientStopCollection : List<GradientStop>
    {
        public GradientStop Add(float position, Color color)
        {
            var stop = new GradientStop(position, color);
            Add(stop);
            return stop;
        }
    }

    public class GradientFormat
    {
        public GradientShape GradientShape { get; set; }
        public GradientStopCollection GradientStops { get; } = new GradientStopCollection();
    }

    /// <summary>
    /// A picture holder: the image a picture fill or frame shows.
    /// </summary>
    public class SlidesPicture
    {
        public IPPImage Image { get; set; }
    }

    public interface IPictureFillFormat
    {
        SlidesPicture Picture { get; }
        PictureFillMode PictureFillMode { get; set; }
        double StretchOffsetTop { get; set; }
        double StretchOffsetBottom { get; set; }
        double StretchOffsetLeft { get; set; }
        double StretchOffsetRight { get; set; }
    }

    public class PictureFillFormat : IPictureFillFormat
    {
        public SlidesPicture Picture { get; } = new SlidesPicture();
        public PictureFillMode PictureFillMode { get; set; } = PictureFillMode.Stretch;
        public double StretchOffsetTop { get; set; }
        public double StretchOffsetBottom { get; set; }
        public double StretchOffsetLeft { get; set; }
        public double StretchOffsetRight { get; set; }
    }

    public interface IFillFormat
    {
        FillType FillType { get; set; }
        IColorFormat SolidFillColor { get; }
        GradientFormat GradientFormat { get; }
        IPictureFillFormat PictureFillFormat { get; }
    }

    public class FillFormat : IFillFormat
    {
        public FillType FillType { get; set; }
        public IColorFormat SolidFillColor { get; } = new ColorFormat();
        public GradientFormat GradientFormat { get; } = new GradientFormat();
        public IPictureFillFormat PictureFillFormat { get; } = new PictureFillFormat();
    }

    public interface ILineFillFormat
    {
        FillType FillType { get; set; }
        IColorFormat SolidFillColor { get; }
    }

    public class LineFillFormat : ILineFillFormat
    {
        public FillType FillType { get; set; }
        public IColorFormat SolidFillColor { get; } = new ColorFormat();
    }

    public interface ILineFormat
    {
        ILineFillFormat FillFormat { get; }
        LineStyle Style { get; set; }
        double Width { get; set; }
        LineDashStyle DashStyle { get; set; }
    }

    public class LineFormat : ILineFormat
    {
        public ILineFillFormat FillFormat { get; } = new LineFillFormat();
        public LineStyle Style { get; set; }
        public double Width { get; set; } = double.NaN;
        public LineDashStyle DashStyle { get; set; }
    }

    /// <summary>
    /// An external address, or (with TargetSlide) a jump to a slide of the presentation.
    /// </summary>
    public class Hyperlink
    {
        public Hyperlink(string url)
        {
            ExternalUrl = url;
        }

        internal Hyperlink(ISlide slide)
        {
            TargetSlide = slide;
        }

        public string ExternalUrl { get; }
        public ISlide TargetSlide { get; }
    }

    public class HyperlinkManager
    {
        private readonly IHyperlinkContainer _owner;

        internal HyperlinkManager(IHyperlinkContainer owner)
        {
            _owner = owner;
        }

        public void SetInternalHyperlinkClick(ISlide slide)
        {
            _owner.HyperlinkClick = new Hyperlink(slide);
        }
    }

    public interface IHyperlinkContainer
    {
        Hyperlink HyperlinkClick { get; set; }
        HyperlinkManager HyperlinkManager { get; }
    }
}
