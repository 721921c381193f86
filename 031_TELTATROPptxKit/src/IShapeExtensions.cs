/*
 * Decides whether a shape is an empty placeholder. Only tables qualify, and only when cell [0,0]
 * has blank text, no highlighted portion, a transparent fill and four transparent borders.
 */
using System;

using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class IShapeExtensions
    {
        public static bool IsEmpty(this IShape shape)
        {
            if (shape is ITable table)
            {
                // Only the first cell is checked, which fits the single-cell tables built by
                // AddEmptyTable.
                var cell = table[0, 0];

                if (string.IsNullOrEmpty(cell.TextFrame?.Text?.Trim()))
                {
                    foreach (var p in cell.TextFrame.Paragraphs)
                    {
                        foreach (var po in p.Portions)
                        {
                            // A defined highlight shows even on whitespace-only text, so it keeps
                            // the shape.
                            if (po.PortionFormat.HighlightColor.ColorType != ColorType.NotDefined)
                            {
                                return false;
                            }
                        }
                    }

                    if (cell.FillFormat.IsTransparent() && cell.BorderLeft.IsTransparent() && cell.BorderTop.IsTransparent() && cell.BorderRight.IsTransparent() && cell.BorderBottom.IsTransparent())
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
