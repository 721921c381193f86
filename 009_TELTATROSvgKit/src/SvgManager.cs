/*
 * Satisfies ISvgManager by passing every LoadSvg call to the shared SvgRasterizer's
 * RenderToBitmap.
 */
using System.Drawing;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.SvgKit
{
    public class SvgManager : ISvgManager
    {
        public Bitmap LoadSvg(IUrl path, int width, int height)
        {
            return SvgRasterizer.Shared.RenderToBitmap(path, width, height);
        }
    }
}
