/*
 * Attaches a link to a shape or text portion. A URL whose fragment names a known bookmark becomes
 * a jump to that bookmark's slide; any other URL becomes an external hyperlink.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Aspose.Slides;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.PptxKit
{
    public static class IHyperlinkContainerExtensions
    {
        public static void SetHyperlink(this IHyperlinkContainer hyperlinkContainer, IUrl hyperlink, IDictionary<string, BookmarkInfo> bookmarkMap, ISlideCollection slides)
        {
            if(hyperlink == null || hyperlink.IsEmpty)
            {
                return;
            }

            // The fragment loses '#' and has spaces turned into underscores to match the bookmark
            // keys, so "#Part 2" looks up "Part_2".
            var fragment = hyperlink.UnescapedFragment?.Replace("#", string.Empty)?.Replace(" ", "_");

            if (bookmarkMap != null && fragment != null && bookmarkMap.TryGetValue(fragment, out var bookmarkInfo))
            {
                var pageIndex = bookmarkInfo.PageIndex;

                if (pageIndex.HasValue && pageIndex.Value >= 0 && pageIndex.Value < slides.Count)
                {
                    hyperlinkContainer.HyperlinkManager.SetInternalHyperlinkClick(slides[pageIndex.Value]);
                    return;
                }
            }
            else
            {
                hyperlinkContainer.HyperlinkClick = new Hyperlink(hyperlink.ToString());
            }
        }
    }
}
