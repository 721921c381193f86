/*
 * Talks to the server's REST endpoints by indexing this client with a path and a request kind,
 * then decoding the reply. Login takes one of three routes, and each leaves its credential on the
 * client: an OAuth client-credentials token that the caller passes to SetAuthenticationHeader, a
 * session token stored as a custom header named by the reply's ContextName, or a header name and
 * value given by the caller. Folder listings are fetched page by page and then linked into a
 * parent/child tree. Uploads post a file with an optional metadata form field.
 */
using TELTATRO.CoreKit;
using TELTATRO.MitaFen.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELTATRO.MitaFen
{
    public class SyndicateClient : WebRequestRoot
    {
        /// <summary>
        /// Sent as max for folder listings; a page shorter than this ends the paging loop.
        /// </summary>
        const int FolderPageSize = 1000;

        public SyndicateClient()
        {
            // JSON is the default encoding
            Encoder = Codecs.Json;
        }

        /// <summary>
        /// Returns the token only; the caller must still pass it to SetAuthenticationHeader. A null
        /// reply or an empty token becomes an HttpWebException built around a 401 response.
        /// </summary>
        public async Task<string> GetPlatformClientAuthenticationToken(string clientId, string clientSecret)
        {
            var response = await PostAuthenticateOAuth2Async(clientId, clientSecret);

            var tkn = response?.AccessToken;
            if (string.IsNullOrEmpty(tkn))
                throw new HttpWebException(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.Unauthorized), S.Get(15, "Unable to authenticate."));

            return tkn;
        }

        public void SetAuthenticationHeader(string token)
        {
            AuthenticationHeader = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
        }

        /// <summary>
        /// With basicLogin, PostCreateSessionSimpleAsync has already stored the token header, so
        /// only a missing token is checked here. Otherwise user names a custom header and password
        /// is its value; an empty user adds nothing.
        /// </summary>
        public async Task Authenticate(bool basicLogin, string user, string password)
        {
            if (basicLogin)
            {
                var response = await PostCreateSessionSimpleAsync(user, password);

                var tkn = response?.AuthToken;
                if (string.IsNullOrEmpty(tkn))
                    throw new HttpWebException(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.Unauthorized), S.Get(15, "Unable to authenticate."));
            }
            else if (!string.IsNullOrEmpty(user))
            {
                CustomRequestHeaders[user] = password;
            }
        }

        protected override void Init()
        {
            base.Init();
            // A request waits as long as the server takes, because no HttpClient timeout applies.
            HttpClient.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
        }

        /// <summary>
        /// Links a flat list by ParentId in two passes, so a parent listed after its child is still
        /// found. The folder with ParentId 0 is the root; if several have it, the last wins, and
        /// null is returned if none does. A folder whose parent is not in the list stays
        /// unattached. Parent and Subfolders are set on the given objects.
        /// </summary>
        public Folder CreateFolderTree(List<Folder> folders)
        {
            Folder rootFolder = null;
            var folderMap = new Dictionary<int, Folder>();
            folders.ForEach((folder) =>
            {
                folderMap[folder.Id] = folder;
            });
            foreach (var folder in folders)
            {
                if (folder.ParentId == 0)
                    rootFolder = folder;
                else
                {
                    if (folderMap.TryGetValue(folder.ParentId, out var parent))
                    {
                        folder.Parent = parent;

                        if (parent.Subfolders == null)
                            parent.Subfolders = new List<Folder>();
                        parent.Subfolders.Add(folder);
                    }
                }
            }
            return rootFolder;
        }

        /// <summary>
        /// Calls request with a growing offset until a page is shorter than max. With max 1000 and
        /// 2500 items, offsets 0, 1000 and 2000 return 1000, 1000 and 500 items, and the short page
        /// stops the loop. With exactly 2000 items, a third call at offset 2000 returns an empty
        /// page.
        /// </summary>
        async Task<List<T>> PaginateAsync<T>(int max, Func<int, Task<List<T>>> request)
        {
            List<T> result = new List<T>();
            int offset = 0;
            List<T> part;
            do
            {
                part = await request(offset);
                result.AddRange(part);
                offset += part.Count;
            }
            while (part.Count == max);

            return result;
        }

        public Task<AuthConfig> GetAuthConfigAsync() => this["/api/v3/authenticate"][Requests.Handshake].InvokeAsync<AuthConfig>();

        public Task<List<Document>> GetAccessibleDocumentsAsync() => this["/api/v3/documents"][Requests.Handshake].InvokeAsync<List<Document>>();

        public Task<List<Folder>> GetFoldersAsync() => PaginateAsync(FolderPageSize, (offset) => this[string.Format("/api/v3/folders?max={0}&offset={1}", FolderPageSize, offset)][Requests.Handshake].InvokeAsync<List<Folder>>());

        /// <summary>
        /// Uri.EscapeDataString throws on null, so filterText must be a string; an empty one means
        /// no filter.
        /// </summary>
        public Task<List<Folder>> GetSubfoldersAsync(string folderId, string filterText, int max) => this[string.Format("/api/v3/folders/{0}/subfolders?filterText={1}&max={2}", folderId, Uri.EscapeDataString(filterText), max)][Requests.Handshake].InvokeAsync<List<Folder>>();

        public Task<Folder> GetFolderDetailsAsync(string folderId) => this["/api/v3/folders/" + folderId][Requests.Handshake].InvokeAsync<Folder>();

        /// <summary>
        /// filterText and orderBy both go through Uri.EscapeDataString, so neither may be null.
        /// </summary>
        public Task<List<Document>> GetFolderDocumentsAsync(string folderId, string filterText, int max, string orderBy, string orderDirection) => this[string.Format("/api/v3/folders/{0}/documents?filterText={1}&max={2}&orderBy={3}&orderDirection={4}", folderId, Uri.EscapeDataString(filterText), max, Uri.EscapeDataString(orderBy), orderDirection)][Requests.Handshake].InvokeAsync<List<Document>>();

        public async Task<AuthResponse> PostCreateSessionSimpleAsync(string username, string password)
        {
            AuthResponse response = await this["/api/v3/authenticate"][Requests.POST].
                InvokeAsync<AuthResponse, SimpleAuth>
                    (
                      new SimpleAuth
                      {
                          Username = username,
                          Password = password
                      }
                    );
            // Only a non-empty token is kept, in CustomRequestHeaders under the reply's
            // ContextName.
            if (!string.IsNullOrEmpty(response?.AuthToken))
            {
                CustomRequestHeaders[response.ContextName] = response.AuthToken;
            }
            return response;
        }

        public Task<TELTATRO.MitaFen.Models.OAuthResponse> PostAuthenticateOAuth2Async(string clientId, string clientSecret)
        {
            var k = new System.Collections.Generic.Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = clientId,
                ["client_secret"] = clientSecret
            };

            return this["/api/v1/oauth2/token"][Requests.POST].
                InvokeAsync<
                    TELTATRO.MitaFen.Models.OAuthResponse
                >
                    (new System.Net.Http.FormUrlEncodedContent(k));
        }

        public Task<UploadResult> PostUploadFileAsync(IUrl file) => this["/api/v3/upload/toFiles"][Requests.POST].InvokeAsync<UploadResult>(file, null);

        public Task<UploadResult> PostUploadFileToFolderAsync(IUrl file, string folderId, string json)
        {
            // The metadata field is added only when json is given; otherwise the file is sent with
            // an empty field set.
            var k = new Dictionary<string, string>();
            if (json != null)
                k["metadata"] = json;

            return this["/api/v3/upload/toFolder/" + folderId + "?coobs=set&async=true"][Requests.POST].InvokeAsync<UploadResult>(file, k);
        }


        public Task<UploadResult> PostUploadDocumentVersionAsync(IUrl file, int documentId, string json)
        {
            var k = new Dictionary<string, string>();
            if (json != null)
                k["metadata"] = json;

            return this[string.Format("/api/v3/upload/toDocument/{0}?coobs=set&async=true", documentId)][Requests.POST].InvokeAsync<UploadResult>(file, k);
        }

        public Task<DocumentVersion> PutUpdateVersionAsync(int versionId, DocumentDetails details) => this[string.Format("/api/v3/documentVersions/{0}", versionId)][Requests.PUT].InvokeAsync<DocumentVersion, DocumentDetails>(details);
    }
}
