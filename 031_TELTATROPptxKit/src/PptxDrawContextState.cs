/*
 * Snapshot of a PPTX draw context's clip and transform. The matrix is cloned, so later changes to
 * the context's transform leave the saved state intact.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.AppKit;

namespace TELTATRO.PptxKit
{
    public class PptxDrawContextState : IDrawContextState
    {
        public RectangleF? Clip { get; private set; }
        public Matrix Transform { get; private set; }

        public PptxDrawContextState(PptxDrawContext context)
        {
            Clip = context.Clip;
            Transform = context.Transform.Clone();
        }
    }
}
