/*
 * Reads content from a self-hosted Confluence REST API: it lists spaces, lists the pages of a
 * space, fetches one page's rendered body, and maps page URLs to and from page IDs. Paged lists
 * are completed by ExpandArray, which is given a callback that fetches the batch at a given start
 * offset. Page lists are then filled out down the descendant tree and reordered against the
 * space's root pages. Two page URL forms are recognised: viewpage.action with a pageId query, and
 * display/space/title, which needs a title lookup to find the ID.
 */
namespace TELTATRO.CatapultConfluenceImportKit
{
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Text.RegularExpressions;

    using System.Threading.Tasks;

    using TELTATRO.CatapultConfluenceImportKit.Models;

    using TELTATRO.CoreKit;
    using TELTATRO.HtmlKit;

    using Newtonsoft.Json.Linq;

    public class ServerConfluenceClient : ConfluenceClient
    {
        /// <summary>
        /// Captures the digits after "pageId=" in a query string; for "?pageId=4711&amp;src=x" the
        /// pageID group is "4711".
        /// </summary>
        static Regex PageIDRegex = new Regex("pageId=(?<pageID>\\d+)");

        public override async Task<Array<Space>> TryGetSpacesAsync()
        {
            return await TryGetAsync<Array<Space>>("/rest/api/space?limit=" + ARRAY_LIMIT,
                async spaces =>
                {
                    if (spaces is object)
                        await ExpandArray(spaces, async start => await TryGetAsync<Array<Space>>("/rest/api/space?limit=" + ARRAY_LIMIT + "&start=" + start));
                    return spaces;
                });
        }

        public override async Task<Array<Content>> TryGetExpandedPagesForSpaceAsync(string spaceKey)
        {
            // The first batch asks for children.page expansion; the callback below then completes
            // the list, its descendants and its order.
            return await TryGetAsync<Array<Content>>("/rest/api/space/" + spaceKey + "/content/page?limit=" + ARRAY_LIMIT + "&expand=children.page",
                 async pages =>

                {
                    if (pages is object)
                    {
                        // Root-level pages are fetched separately, with a very large limit, and
                        // serve only as the ordering reference passed to ReorderPages.
                        var rootPages = await TryGetAsync<Array<Content>>("/rest/api/space/" + spaceKey + "/content/page?depth=root&limit=" + 999999,
                            async pages2 =>
                            {
                                if (pages2 is object)
                                    await ExpandArray(pages2, async start => await TryGetAsync<Array<Content>>("/rest/api/space/" + spaceKey + "/content/page?depth=root&start=" + start + "&limit=" + 999999));

                                return pages2;
                            });

                        // Later batches request the same children expansion so every page carries
                        // its children like those in the first batch.
                        await ExpandArray(pages, async start => await TryGetAsync<Array<Content>>("/rest/api/space/" + spaceKey + "/content/page?start=" + start + "&limit=" + 999999 + "&expand=children.page"));

                        await ExpandDescendantTree(pages);

                        // Runs last so that every batch and descendant is already present when the
                        // order is applied.
                        ReorderPages(pages, rootPages);
                    }
                    return pages;
                });
        }

        public override async Task<Content> TryGetPageAsync(string id)
        {
            return await TryGetAsync<Content>("/rest/api/content/" + id + "?expand=body.view");
        }

        public override IUrl GetPageUrl(string space, string pageID)
        {
            var url = Server.AddFile("pages/viewpage.action").ToUrl();
            ((Url)url).Query = "?pageId=" + pageID ;
            return url;
        }

        /// <summary>
        /// Handles only viewpage.action URLs; space is always returned as null, and pageID stays
        /// null for any other URL form.
        /// </summary>
        public override void GetSpaceAndPageId(IUrl pageUrl, out string space, out string pageID)
        {
            space = null;
            pageID = null;

            // Root-relative URLs are resolved against Server first, or the prefix check below
            // could not match them.
            if (pageUrl.IsRoot)
            {
                pageUrl = pageUrl.ToResolved(Server);
            }

            var viewPageUrl = Server.AddFile("pages/viewpage.action");
            if (viewPageUrl.IsPrefixOf(pageUrl))
            {
                var match = PageIDRegex.Match(pageUrl.PlainQuery ?? "");
                if (match.Success)
                {
                    pageID = match.Groups["pageID"].Value;
                }
            }
        }

        public override async Task<Tuple<string, string>> GetSpaceAndPageIdAsync(IUrl pageUrl)
        {
            string space = null;
            string pageID = null;

            if (pageUrl.IsRoot)
            {
                pageUrl = pageUrl.ToResolved(Server);
            }

            var viewPageUrl = Server.AddFile("pages/viewpage.action");
            if (viewPageUrl.IsPrefixOf(pageUrl))
            {
                var match = PageIDRegex.Match(pageUrl.PlainQuery ?? "");
                if (match.Success)
                {
                    pageID = match.Groups["pageID"].Value;
                }

                // A viewpage.action URL names no space, so space is still null here.
                return Tuple.Create(space, pageID);
            }

            var displayUrl = Server.AddFolder("display");
            if (displayUrl.IsPrefixOf(pageUrl))
            {
                // For ".../display/DOCS/Setup+Guide" the relative path is "DOCS/Setup+Guide",
                // giving title "Setup+Guide" and space "DOCS".
                pageUrl = pageUrl.ToRelative(displayUrl);
                var title = pageUrl.Name;
                space = pageUrl.ToFolder().Name;

                var content = await TryGetPageByTitleAsync(title);
                // The lookup filters by title only, so the first result is used; pageID stays null
                // when nothing is found.
                pageID = content?.Results?.FirstOrDefault()?.ID;
            }

            return Tuple.Create(space, pageID);
        }

        async Task<Array<Content>> TryGetPageByTitleAsync(string title)
        {
            return await TryGetAsync<Array<Content>>("/rest/api/content/?title=" + title);
        }

        public override bool IsAttachment(IUrl url)
        {
            // A URL with no file extension is never treated as an attachment.
            if (string.IsNullOrEmpty(url.Extension))
                return false;

            // attachment
            if (Server.AddFolder("download/").IsPrefixOf(url))
                return true;

            // embedded image
            if (Server.IsPrefixOf(url) && url.HasExtensionIn(FileExtensions.Image))
                return true;

            return false;
        }

        /// <summary>
        /// Fetches one batch of a page's direct children beginning at offset start, at most
        /// ARRAY_LIMIT pages.
        /// </summary>
        protected override async Task<Array<Content>> TryGetChildPagesAsync(string id, int start)
        {
            return await TryGetAsync<Array<Content>>("/rest/api/content/" + id + "/child/page?start=" + start + "&limit=" + ARRAY_LIMIT);
        }
    }
}
