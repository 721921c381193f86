using System.Drawing;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The host's SVG loader: an SVG file as a bitmap of the given size.
    /// </summary>
    public interface ISvgManager
    {
        Bitmap LoadSvg(IUrl path, int width, int height);
    }
}
