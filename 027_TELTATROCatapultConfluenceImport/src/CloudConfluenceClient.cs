/*
 * Implements the Confluence Cloud variant of the client. It builds request paths under
 * /wiki/rest/api and page links under wiki/spaces/ on the configured server. Every fetch goes
 * through the base class's TryGetAsync, so results are cached per request path and a failure comes
 * back as null. List fetches pass a callback that pages through the remaining results with
 * ExpandArray before the combined array is cached. The page listing also nests pages under their
 * parents and orders the top level by the space's root pages.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TELTATRO.CatapultConfluenceImportKit.Models;
using TELTATRO.CoreKit;

#pragma warning disable

namespace TELTATRO.CatapultConfluenceImportKit
{
    public class CloudConfluenceClient : ConfluenceClient
    {
        public override async Task<Array<Space>> TryGetSpacesAsync()
        {
            // The whole paged list, not just the first response, is what gets cached under this
            // first path, because the callback runs before GetAsync stores the result.
            return await TryGetAsync<Array<Space>>($"/wiki/rest/api/space?limit={ARRAY_LIMIT}"
                , async spaces =>
                    {
                        if (spaces != null)
                            await ExpandArray(spaces, async start =>
                                await TryGetAsync<Array<Space>>($"/wiki/rest/api/space?limit={ARRAY_LIMIT}&start={start}"));
                        return spaces;
                    }
                );
       }

        public override async Task<Array<Content>> TryGetExpandedPagesForSpaceAsync(string spaceKey)
        {
            return await TryGetAsync<Array<Content>>($"/wiki/rest/api/space/{spaceKey}/content/page?limit={ARRAY_LIMIT}&expand=children.page"
                , async pages =>
                        {
                            //Read the pages that are not referenced from any others (those will already have their children with them)
                            if (pages != null)
                            {
                                // Root pages are fetched first so their order can be applied to
                                // the top level once children have been nested away. If this
                                // returns null, ReorderPages sees a count mismatch and the
                                // existing order is kept.
                                var rootPages = await TryGetAsync<Array<Content>>($"/wiki/rest/api/space/{spaceKey}/content/page?depth=root&limit={999999}"
                                    , async pages2 =>
                                        {
                                            if (pages2 != null)
                                                await ExpandArray(pages2, async start => await TryGetAsync<Array<Content>>($"/wiki/rest/api/space/{spaceKey}/content/page?depth=root&start={start}&limit={999999}"));
                                            return pages2;
                                        }
                                    );

                                if (pages != null)
                                {
                                    //Read and combine the page first result with the nested pages
                                    await ExpandArray(pages, async start => await TryGetAsync<Array<Content>>($"/wiki/rest/api/space/{spaceKey}/content/page?start={start}&limit={999999}&expand=children.page"));
                                    await ExpandDescendantTree(pages);
                                    // Runs after nesting, so the counts match only when the
                                    // remaining top level is exactly as long as the root-page
                                    // list.
                                    ReorderPages(pages, rootPages);
                                }
                            }
                            return pages;
                        }
                    );
        }

        public override async Task<Content> TryGetPageAsync(string id)
        {
            return await TryGetAsync<Content>($"/wiki/rest/api/content/{id}?expand=body.view");
        }

        public override IUrl GetPageUrl(string space, string pageID)
        {
            return Server.AddFile($"wiki/spaces/{space}/pages/{pageID}");
        }

        private static Regex SpaceAndPageIdRegex = new Regex(@"^(?<space>[^/]+)/pages/(?<pageID>[^/]+)");
        public override void GetSpaceAndPageId(IUrl pageUrl, out string space, out string pageID)
        {
            space = null;
            pageID = null;

            var baseUrl = Server.AddFile("wiki/spaces/");
            if (baseUrl.IsPrefixOf(pageUrl))
            {
                pageUrl = pageUrl.ToRelative(baseUrl);

                // If the relative form reads DOC/pages/12345/Title, space becomes DOC and pageID
                // 12345. A URL not under wiki/spaces/, or one that does not match, leaves both
                // null.
                var m = SpaceAndPageIdRegex.Match(pageUrl.ToString());
                if (m.Success)
                {
                    space = m.Groups["space"].Value;
                    pageID = m.Groups["pageID"].Value;
                }
            }
        }

        public override async Task<Tuple<string, string>> GetSpaceAndPageIdAsync(IUrl pageUrl)
        {
            GetSpaceAndPageId(pageUrl, out string space, out string pageID);
            return Tuple.Create(space, pageID);
        }

        public override bool IsAttachment(IUrl url)
        {
            // A link counts as an attachment only when it lies under wiki/download on this server
            // and ends in a file extension.
            return Server.AddFolder("wiki/download").IsPrefixOf(url)
                    && !string.IsNullOrEmpty(url.Extension);
        }

        /// <summary>
        /// ExpandDescendantTree calls this with start set to the number of children already held,
        /// to fetch the next batch of a page's children.
        /// </summary>
        protected override async Task<Array<Content>> TryGetChildPagesAsync(string id, int start)
        {
            return await TryGetAsync<Array<Content>>($"/wiki/rest/api/content/{id}/child/page?start={start}&limit={ARRAY_LIMIT}");
        }
    }
}
