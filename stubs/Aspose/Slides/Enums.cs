// Stand-in for Aspose.Slides (see Aspose.Slides.csproj): the enumerations 031 names.
namespace Aspose.Slides
{
    public enum SlideLayoutType { Blank, Title, Custom }
    public enum SlideSizeScaleType { DoNotScale, EnsureFit, Maximize }
    public enum ShapeType { NotDefined, Rectangle, Line }
    public enum FillType { NotDefined, NoFill, Solid, Gradient, Pattern, Picture, Group }
    public enum GradientShape { NotDefined, Linear, Rectangle, Radial, Path }
    public enum LineStyle { NotDefined, Single, ThinThin, ThinThick, ThickThin, ThickBetweenThin }
    public enum LineDashStyle { NotDefined, Solid, Dot, Dash, LargeDash, DashDot, LargeDashDot, LargeDashDotDot, SystemDash, SystemDot, SystemDashDot, SystemDashDotDot, Custom }
    public enum ColorType { NotDefined, RGB }
    public enum TextAnchorType { NotDefined, Top, Center, Bottom, Justified, Distributed }
    public enum TextAlignment { NotDefined, Left, Center, Right, Justify, JustifyLow, Distributed }
    public enum NullableBool { NotDefined, True, False }
    public enum TextStrikethroughType { NotDefined, None, Single, Double }
    public enum TextUnderlineType { NotDefined, None, Words, Single, Double }
    public enum PictureFillMode { Tile, Stretch }
    public enum LoadingStreamBehavior { ReadStreamAndRelease, KeepLocked }
    public enum VideoPlayModePreset { Auto, OnClick, AllSlides, Mixed }
    public enum AudioVolumeMode { Mute, Low, Medium, Loud, Mixed }
}

namespace Aspose.Slides.Export
{
    /// <summary>
    /// Only Pptx exists here, while Aspose's SaveFormat also offers Ppt, Pdf and other targets;
    /// Presentation.Save in this stub ignores it anyway.
    /// </summary>
    public enum SaveFormat { Pptx }
}
