/*
 * Defines the shared Confluence client. At connect time it picks a Cloud or Server variant, and it
 * owns the authenticated HttpClient and caches every successful response by its request path.
 * Subclasses supply the paths. The protected helpers turn failures into null results while keeping
 * the exception in ExecContext.LastException, page through list responses until a short batch
 * arrives, and rebuild a flat page list into a parent-child tree. The cache is never cleared, so a
 * repeated path returns the first result, including any post-processing done on it. TryConnect is
 * the only place here that creates the HttpClient, so it must run before any fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using TELTATRO.CatapultConfluenceImportKit.Models;
using TELTATRO.CoreKit;
using Newtonsoft.Json;

#pragma warning disable

namespace TELTATRO.CatapultConfluenceImportKit
{
    public abstract class ConfluenceClient : Controller, IDisposable
    {
        private HttpClient Client { get; set; }
        public IUrl Server { get; set; }

        public bool HasConnection { get; set; } //Determines whether we have server connectivity (in contrast to compatibility)

        /// <summary>
        /// Keyed by relative request path. It holds deserialized results from GetAsync and raw
        /// bytes from GetBytesAsync side by side, so one path must not be used for both.
        /// </summary>
        private Dictionary<string, object> Cache = new Dictionary<string, object>();

        protected ConfluenceClient()
        {
        }

        /// <summary>
        /// Releases the HttpClient and clears the reference, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (Client != null)
            {
                Client.Dispose();
                Client = null;
            }
        }

        #region Global Client API

        protected const int ARRAY_LIMIT = 999999;
        public abstract Task<Array<Space>> TryGetSpacesAsync();
        public abstract Task<Array<Content>> TryGetExpandedPagesForSpaceAsync(string spaceKey);
        public abstract Task<Content> TryGetPageAsync(string id);
        protected abstract Task<Array<Content>> TryGetChildPagesAsync(string id, int start);
        public abstract bool IsAttachment(IUrl url);
        public abstract IUrl GetPageUrl(string space, string pageID);
        public abstract void GetSpaceAndPageId(IUrl pageUrl, out string space, out string pageID);
        public abstract Task<Tuple<string, string>> GetSpaceAndPageIdAsync(IUrl pageUrl);

        /// <summary>
        /// Tries each variant in turn. It returns the first one that either lists spaces or is
        /// rejected with 401 Unauthorized; otherwise it returns the last variant tried, with
        /// HasConnection false. An exception anywhere ends the loop and returns the last client
        /// created, or null if none was.
        /// </summary>
        public static async Task<ConfluenceClient> TryConnect(IUrl server, string username, string password)
        {
            ConfluenceClient lastClient = null;
            try
            {
                // A server given without a scheme is assumed to use https.
                if (string.IsNullOrEmpty(server?.Scheme))
                {
                    server = new Url("https://" + server.ToNoScheme());
                }

                var types = new Type[] { typeof(CloudConfluenceClient), typeof(ServerConfluenceClient) };
                foreach (var type in types)
                {
                    var client = (ConfluenceClient)Activator.CreateInstance(type);
                    lastClient = client;
                    client.Server = server;
                    client.Client = HttpClientFactory.Shared.CreateClient(server.ToString());
                    client.Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Basic authentication from username:password, encoded as ASCII and then
                    // Base64.
                    client.Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(username + ":" + password)));

                    if (await client.Connect())
                        return client;
                    
                    // Connect goes through TryGetAsync, so a failed request leaves its exception
                    // in ExecContext.LastException for this check.
                    var ex = client.ExecContext.LastException as ConfluenceClientResponseException;
                    if (ex != null && ex.Response.StatusCode == HttpStatusCode.Unauthorized)
                        return client;
                }
            }
            catch
            {
            }
            return lastClient;
        }

        private async Task<bool> Connect()
        {
            var spaces = await TryGetSpacesAsync();

            HasConnection = spaces != null;
            return HasConnection;
        }

        /// <summary>
        /// Returns the cached value when the path was fetched before. Otherwise it deserializes the
        /// JSON body, runs the optional post-processing and caches the processed value.
        /// </summary>
        private async Task<T> GetAsync<T>(string path, Func<T, Task<T>> postProcess = null)
        {
            object value;
            if (Cache.TryGetValue(path, out value))
                return (T)value;

            var response = await Client.GetAsync(path);
            if (response.IsSuccessStatusCode)
            {
                var result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                if (postProcess != null)
                    result = await postProcess(result);

                Cache[path] = result;
                return result;
            }

            // A non-success status throws, carrying the response so callers such as TryConnect can
            // read its status code.
            throw new ConfluenceClientResponseException(response);
        }

        /// <summary>
        /// Wraps GetAsync for callers that test for null. Any exception, including non-success
        /// statuses and deserialization errors, is recorded as LastException and the type's default
        /// value is returned. Failures are not cached, so a later call retries.
        /// </summary>
        protected async Task<T> TryGetAsync<T>(string path, Func<T, Task<T>> postProcess = null)
        {
            try
            {
                return await GetAsync<T>(path, postProcess);
            }
            catch (Exception ex)
            {
                ExecContext.LastException = ex;
                return default(T);
            }
        }

        /// <summary>
        /// Unlike GetAsync, a failed status returns null without recording an exception, and the
        /// failure is not cached.
        /// </summary>
        protected async Task<byte[]> GetBytesAsync(string path)
        {
            object value;
            if (Cache.TryGetValue(path, out value))
                return (byte[])value;

            var response = await Client.GetAsync(path);
            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadAsByteArrayAsync();
                Cache[path] = result;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Turns the flat list into a tree in place. Each page that lists children gets its full
        /// child list, and then those children that appear in the flat list are moved under it in
        /// the order the server returned. Because the moved objects are the same instances, deeper
        /// levels nest through their own entries, and only pages that are nobody's child stay at
        /// the top. Child IDs absent from the flat list are dropped.
        /// </summary>
        protected async Task ExpandDescendantTree(Array<Content> pages)
        {
            var pageMap = new Dictionary<string, Content>();
            foreach (var page in pages.Results)
            {
                pageMap[page.ID] = page;
            }

            foreach (var page in pageMap.Values)
            {
                if (page.Children != null)
                {
                    // Children are paged to completion first, so IDs beyond the first batch are
                    // moved too.
                    await ExpandArray(page.Children.Page, async start => await TryGetChildPagesAsync(page.ID, start));

                    var ids = new List<string>(page.Children.Page.Results.Select(content => content.ID));
                    page.Children.Page.Results.Clear();

                    Content child;

                    foreach (var id in ids)
                    {
                        if (pageMap.TryGetValue(id, out child))
                        {
                            pages.Results.Remove(child);
                            page.Children.Page.Results.Add(child);
                        }
                    }
                }
            }
        }

        protected void ReorderPages(Array<Content> pages, Array<Content> newOrder)
        {
            // When the counts differ, including when only one side is missing, the current order
            // is kept.
            if (pages?.Results?.Count != newOrder?.Results?.Count)
                return;

            var pageMap = new Dictionary<string, Content>();
            foreach (var page in pages.Results)
            {
                pageMap[page.ID] = page;
            }

            Content content;

            // Slot i receives the page whose ID is at position i of newOrder; pages [B, A] with
            // newOrder [A, B] becomes [A, B]. A slot whose ID is not found keeps its current page.
            for (int i = 0; i < newOrder.Results.Count; i++)
            {
                if (pageMap.TryGetValue(newOrder.Results[i].ID, out content))
                    pages.Results[i] = content;
            }
        }

        /// <summary>
        /// Keeps fetching while the last response filled its limit, requesting the next chunk at
        /// start = current size and adding each chunk's size and limit to the running totals. For
        /// size 25 and limit 25 it fetches start 25; a chunk of 10 with limit 25 gives size 35 and
        /// limit 50, so the loop stops. An empty first response never triggers a fetch.
        /// </summary>
        protected async Task ExpandArray<T>(Array<T> array, Func<int, Task<Array<T>>> getChunk)
        {
            while (array.Size > 0 && array.Size == array.Limit)
            {
                var chunk = await getChunk(array.Size);
                array.Results.AddRange(chunk.Results);
                array.Size += chunk.Size;
                array.Limit += chunk.Limit;
            }
        }

        /// <summary>
        /// The attachment URL is made relative to the server root, so it is requested through the
        /// shared HttpClient and cached under that path.
        /// </summary>
        public async Task<byte[]> DownloadAttachment(IUrl attachment)
        {
            var relativeUrl = attachment.ToRootFrom(Server);

            return await GetBytesAsync(relativeUrl.ToString());
        }

        #endregion
    }

    public class ConfluenceClientResponseException : Exception
    {
        public HttpResponseMessage Response { get; private set; }
        public ConfluenceClientResponseException(HttpResponseMessage response)
            : base()
        {
            this.Response = response;
        }
    }
}
