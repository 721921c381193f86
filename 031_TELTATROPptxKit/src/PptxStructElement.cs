/*
 * One entry of the structure stack: a structure type, its inherited style, and an optional
 * PowerPoint shape. HasShape marks the entries that PptxStructElementStack treats as shape
 * boundaries.
 */
using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public class PptxStructElement
    {
        public AppKit.StructureType StructureType { get; set; }
        public IShape Shape { get; set; }
        public CssKit.IInheritedStyle BoxStyle { get; set; }

        public bool HasShape { get { return Shape != null; } }

        public PptxStructElement(AppKit.StructureType structureType, IShape shape, CssKit.IInheritedStyle boxStyle)
        {
            StructureType   = structureType;
            Shape           = shape;
            BoxStyle        = boxStyle;
        }
    }
}
