/*
 * Deletes from every slide each shape that IsEmpty reports as empty. The inner loop runs
 * backwards, so removing a shape does not shift indices that are still to be visited.
 */
using System.Collections.Generic;

using Aspose.Slides;
using Aspose.Slides.Export;

using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.PptxKit
{
    public static class ISlideCollectionExtensions
    {
        public static void RemoveEmptyShapes(this ISlideCollection slides)
        {
            for (int i = slides.Count - 1; i >= 0; i--)
            {
                var slide = slides[i];

                for (int j = slide.Shapes.Count - 1; j >= 0; j--)
                {
                    var shape = slide.Shapes[j];

                    if (shape.IsEmpty())
                    {
                        slide.Shapes.Remove(shape);
                    }
                }
            }
        }
    }
}
