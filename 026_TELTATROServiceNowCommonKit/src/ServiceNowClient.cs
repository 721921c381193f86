/*
 * Wraps the ServiceNow REST API for knowledge-base work (articles, categories, keywords, tags,
 * attachments, translated fields, plugins and users) on top of the request machinery of its base
 * class. A session starts with InitAsync or InitWithClientCredentialsAsync, which store the
 * credentials, fetch an access token and then probe a custom versioning endpoint, recording the
 * outcome in VersioningStatus. The private helpers named ...WithTokenRefreshAsync run every call
 * inside a retry loop with exponential backoff for transport errors, plus one token refresh and
 * rerun when the failure looks like an expired token. Paged reads walk sysparm_offset until the
 * X-Total-Count header or an empty page says to stop, and long id lists are split into fixed-size
 * IN batches. Query field lists come from DataMember attributes found by reflection and are cached
 * per type. The public methods from PaginateAsync onward call GetEndpoint and the base indexer
 * directly, without the retry and refresh wrapper.
 */
#region Using Directives

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

#endregion

namespace TELTATRO.ServiceNowCommonKit
{
    /// <summary>
    /// Gets from WebRequestRoot the indexer this[endpoint][verb] that issues requests, along with
    /// the Token, ResponseHeaders, Encoder and GetEndpoint members used below; none of them is
    /// declared in this class.
    /// </summary>
    public class ServiceNowClient : WebRequestRoot
    {
        /// <summary>
        /// Factory override that pairs an endpoint with an HTTP verb string in a
        /// ServiceNowAsyncWebRequestMethod, so requests built through the indexer use the
        /// ServiceNow-specific request type.
        /// </summary>
        public override IAsyncWebRequestMethod CreateAsyncMethod(WebRequestEndpoint e, string m)
        {
            return new ServiceNowAsyncWebRequestMethod(){ RequestEndpoint = e, Method = m };
        }

        /// <summary>
        /// Source of the random jitter that ExecuteWithRetryAsync adds to each backoff delay; one
        /// instance is kept for the whole client.
        /// </summary>
        private readonly Random _random = new Random();
        /// <summary>
        /// Caches plugin lookups by plugin id for the life of the client, with negative results
        /// included, so each id is queried from the server at most once.
        /// </summary>
        private readonly Dictionary<string, bool> _pluginActivationStatus = new Dictionary<string, bool>();
        /// <summary>
        /// Per-type cache for GetDataContractInfo: whether the type has a Reference-typed property,
        /// and its DataMember names joined with %2C (an encoded comma).
        /// </summary>
        private readonly Dictionary<Type, (bool, string)> _dataContractsInfo = new Dictionary<Type, (bool, string)>();

        /// <summary>
        /// Credentials set by the two Init methods and read by RefreshAsync each time a new access
        /// token is needed; _refreshToken stays null in client-credentials mode.
        /// </summary>
        private string _refreshToken;
        private string _clientId;
        private string _clientSecret;
        private bool _usesClientCredentials;

        /// <summary>
        /// Set only inside CheckVersioningSupportAsync, so it holds its default until an Init
        /// method has finished the versioning probe.
        /// </summary>
        public VersioningStatus VersioningStatus { get; private set; }

        public bool VersioningAvailable => VersioningStatus == VersioningStatus.Available;

        /// <summary>
        /// Base URI of the versioning endpoint found in sys_ws_definition, or null when none
        /// matched or the lookup failed; CheckVersioningSupportAsync resets it at the start of
        /// every probe.
        /// </summary>
        public string VersioningEndpoint { get; private set; }

        public ExecContext ExecContext { get; set; }

        /// <summary>
        /// Answers from the cache when it can; otherwise it reads the plugin's row from v_plugin,
        /// requesting only the fields that PluginStatus declares.
        /// </summary>
        public async Task<bool> IsPluginActiveAsync(string name)
        {
            if (_pluginActivationStatus.TryGetValue(name, out var isActive))
            {
                return isActive;
            }

            // %3D is the URL-encoded '=', so the query becomes id=<name>; name is inserted into
            // the URL as given, without escaping.
            var where = $"sysparm_query=id%3D{name}";
            var endpoint = $"/api/now/table/v_plugin?{where}&{BuildSysparmQuery<PluginStatus>()}";
            var response = await GetWithTokenRefreshAsync<List<PluginStatus>>(endpoint);

            // An empty result counts as inactive, and only the exact string "active" in the first
            // row counts as active.
            isActive = response.Count > 0 && response[0].Active == "active";
            // False results are cached as well, so a plugin activated later is still reported
            // inactive until a new client is created.
            _pluginActivationStatus[name] = isActive;
            return isActive;
        }

        /// <summary>
        /// Decides VersioningStatus in two stages: it first finds the endpoint in the REST endpoint
        /// registry, then asks that endpoint about plugin and feature state. The first stage that
        /// fails sets the status and ends the method; Available is set only after every check
        /// passes.
        /// </summary>
        private async Task CheckVersioningSupportAsync()
        {
            // Cleared so that a failed or unmatched lookup never leaves an endpoint from an
            // earlier probe behind.
            VersioningEndpoint = null;
            try
            {
                var endpoint = $"/api/now/table/sys_ws_definition?{BuildSysparmQuery<EndpointInfo>()}";
                // Reads the whole sys_ws_definition table page by page, keeping only the fields
                // declared on EndpointInfo.
                var endpoints = await PaginateWithTokenRefreshAsync<EndpointInfo>(endpoint);

                foreach (var ep in endpoints)
                {
                    // Names are trimmed and compared ordinally without regard to case, and the
                    // first match wins; a null name gives null after ?.Trim(), which never equals
                    // the fixed string.
                    if (string.Equals(ep.Name?.Trim(), "TorbeTra Connect API", StringComparison.OrdinalIgnoreCase))
                    {
                        VersioningEndpoint = ep.BaseUri;
                        break;
                    }
                }

                // No registry entry matched, so the second stage is skipped.
                if (VersioningEndpoint == null)
                {
                    VersioningStatus = VersioningStatus.EndpointNotRegistered;
                    return;
                }
            }
            catch (HttpWebException e)
            {
                // An unscoped-API failure is rethrown instead of being turned into a status, so
                // InitSessionAsync can pass it on unchanged; every other HttpWebException means
                // the registry could not be read.
                if (e is ServiceNowUnscopedApiException) throw;
                VersioningStatus = VersioningStatus.EndpointRegistryUnavailable;
                return;
            }

            try
            {
                // POST with no body to the fixed path status/dummy under the discovered base URI;
                // the response reports plugin and feature state as strings.
                var endpointInfo = await PostWithTokenRefreshAsync<VersioningInfo>($"{VersioningEndpoint}/status/dummy");
                // A reply lacking either field counts as an invalid endpoint state, not as
                // inactive or disabled.
                if (endpointInfo.PluginActive == null || endpointInfo.FeatureEnabled == null)
                {
                    VersioningStatus = VersioningStatus.EndpointInvalidState;
                    return;
                }

                // Only the exact strings "active" and "true" pass these two checks; any other
                // casing or value gives PluginInactive or FeatureDisabled.
                if (endpointInfo.PluginActive != "active")
                {
                    VersioningStatus = VersioningStatus.PluginInactive;
                    return;
                }

                if (endpointInfo.FeatureEnabled != "true")
                {
                    VersioningStatus = VersioningStatus.FeatureDisabled;
                    return;
                }

                VersioningStatus = VersioningStatus.Available;
            }
            catch (HttpWebException e)
            {
                // The same rule as in the first stage: unscoped-API errors escape, and any other
                // HttpWebException from the status call marks the endpoint state invalid.
                if (e is ServiceNowUnscopedApiException) throw;
                VersioningStatus = VersioningStatus.EndpointInvalidState;
            }
        }

        /// <summary>
        /// Starts a session with the refresh-token grant. The fields are set before
        /// InitSessionAsync runs because RefreshAsync reads them when it builds the token request.
        /// </summary>
        public async Task InitAsync(string clientId, string clientSecret, string refreshToken)
        {
            _refreshToken = refreshToken;
            _clientId = clientId;
            _clientSecret = clientSecret;
            // False makes RefreshAsync send grant_type refresh_token together with the stored
            // refresh token.
            _usesClientCredentials = false;

            await InitSessionAsync();
        }

        /// <summary>
        /// Starts a session with the client-credentials grant; the refresh token is cleared, so the
        /// token request carries a null RefreshToken.
        /// </summary>
        public async Task InitWithClientCredentialsAsync(string clientId, string clientSecret)
        {
            _refreshToken = null;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _usesClientCredentials = true;

            await InitSessionAsync();
        }

        /// <summary>
        /// Order matters: the versioning probe makes authenticated calls, so a token has to be in
        /// place first. A failure in the token fetch propagates unwrapped.
        /// </summary>
        private async Task InitSessionAsync()
        {
            await RefreshAccessTokenWithRetryAsync();
            // Unscoped-API exceptions keep their type. Any other failure of the probe becomes a
            // ServiceNowVersioningCheckException that carries only the original message, so the
            // original exception type and stack are lost.
            try { await CheckVersioningSupportAsync(); }
            catch (ServiceNowUnscopedApiException) { throw; }
            catch (Exception ex) { throw new ServiceNowVersioningCheckException(ex.Message); }
        }

        /// <summary>
        /// Looks up one kb_knowledge attachment by file name; %5E is the encoded '^' that joins the
        /// two conditions of the query.
        /// </summary>
        public async Task<Uri> GetLogAttachmentDownloadLinkAsync(string fileName)
        {
            var where = $"sysparm_query=table_name%3Dkb_knowledge%5Efile_name%3D{fileName}";
            var endpoint = $"/api/now/attachment?{where}&sysparm_limit=1";
            var response = await GetWithTokenRefreshAsync<List<AttachmentResponse>>(endpoint);
            // Null when nothing matched; because sysparm_limit=1, the count can only be 0 or 1.
            return response.Count == 1 ? response[0].DownloadLink : null;
        }

        /// <summary>
        /// The query encodes latest=true^article_idIN, and GetRecordsByConditionAsync appends the
        /// comma-joined ids straight after IN, returning only the latest version of each article.
        /// </summary>
        public Task<List<T>> GetLatestKnowledgeRecordsAsync<T>(List<string> articleIds)
        {
            return GetRecordsByConditionAsync<T>("/api/now/table/kb_knowledge", "latest%3Dtrue%5Earticle_idIN", articleIds);
        }

        /// <summary>
        /// Same as the method above but without latest=true, so every version row of each listed
        /// article is returned.
        /// </summary>
        public Task<List<T>> GetKnowledgeRecordsAsync<T>(List<string> articleIds)
        {
            return GetRecordsByConditionAsync<T>("/api/now/table/kb_knowledge", "article_idIN", articleIds);
        }

        /// <summary>
        /// Deletes one kb_knowledge row by sys_id, with retry and token refresh; the returned Unit
        /// carries no data.
        /// </summary>
        public Task<Unit> DeleteKnowledgeRecordAsync(string sysId)
        {
            var endpoint = $"/api/now/table/kb_knowledge/{sysId}";
            return DeleteWithTokenRefreshAsync(endpoint);
        }

        /// <summary>
        /// Creates a kb_knowledge row from the request and returns it deserialized as T, restricted
        /// to T's DataMember fields.
        /// </summary>
        public Task<T> InsertPlaceholderAsync<T>(KnowledgeBaseArticleRequest definition)
        {
            var endpoint = $"/api/now/table/kb_knowledge?{BuildSysparmQuery<T>()}";
            return PostWithTokenRefreshAsync<KnowledgeBaseArticleRequest, T>(endpoint, definition);
        }

        /// <summary>
        /// POSTs with no body to &lt;customEndpoint&gt;/checkout/&lt;sysId&gt;; customEndpoint is a
        /// base URI supplied by the caller, not a table path.
        /// </summary>
        public Task<T> CheckoutArticleAsync<T>(string customEndpoint, string sysId)
        {
            var endpoint = $"{customEndpoint}/checkout/{sysId}";
            return PostWithTokenRefreshAsync<T>(endpoint);
        }

        /// <summary>
        /// Same pattern as CheckoutArticleAsync, using the recall action path.
        /// </summary>
        public Task<T> RecallArticleAsync<T>(string customEndpoint, string sysId)
        {
            var endpoint = $"{customEndpoint}/recall/{sysId}";
            return PostWithTokenRefreshAsync<T>(endpoint);
        }

        /// <summary>
        /// PATCH sends only the request's serialized fields; the response is limited to T's
        /// DataMember fields.
        /// </summary>
        public Task<T> UpdateKnowledgeRecordAsync<T>(string sysId, KnowledgeBaseArticleRequest newValues)
        {
            var endpoint = $"/api/now/table/kb_knowledge/{sysId}?{BuildSysparmQuery<T>()}";
            return PatchWithTokenRefreshAsync<KnowledgeBaseArticleRequest, T>(endpoint, newValues);
        }

        /// <summary>
        /// Finds at most one article whose short_description equals s; s goes into the URL without
        /// escaping, so characters with meaning in a query must already be encoded.
        /// </summary>
        public Task<List<T>> GetKnowledgeRecordByDescriptionAsync<T>(string s)
        {
            var where = $"sysparm_query=short_description%3D{s}";
            var endpoint = $"/api/now/table/kb_knowledge?{where}&{BuildSysparmQuery<T>()}&sysparm_limit=1";
            return GetWithTokenRefreshAsync<List<T>>(endpoint);
        }

        /// <summary>
        /// Removes one attachment by sys_id through the shared delete helper, so it gets retry and
        /// token refresh.
        /// </summary>
        public Task<Unit> DeleteAttachmentWithTokenRefreshAsync(string sysId)
        {
            return DeleteWithTokenRefreshAsync($"/api/now/attachment/{sysId}");
        }

        /// <summary>
        /// Collects every kb_knowledge attachment with this file name across all pages, then
        /// deletes them one at a time.
        /// </summary>
        public async Task<Unit> DeleteKnowledgeAttachmentsAsync(string fileName)
        {
            var where = $"sysparm_query=table_name%3Dkb_knowledge%5Efile_name%3D{fileName}";
            var endpoint = $"/api/now/attachment?{where}";
            var attachments = await PaginateWithTokenRefreshAsync<AttachmentResponse>(endpoint);

            // Deletes run one after another, and each has its own retry and refresh; a failure
            // midway leaves the earlier deletions in place and the later attachments untouched.
            foreach (var a in attachments)
            {
                await DeleteAttachmentWithTokenRefreshAsync(a.SysId);
            }

            return Unit.Value;
        }

        /// <summary>
        /// Uploads a file to the attachment/file endpoint, linked to one kb_knowledge row;
        /// knowledgeId and name go into the URL without escaping.
        /// </summary>
        public Task<AttachmentResponse> UploadKnowledgeAttachmentAsync(IUrl filePath, string name, string knowledgeId)
        {
            var where = $"table_name=kb_knowledge&table_sys_id={knowledgeId}&file_name={name}";
            var endpoint = $"/api/now/attachment/file?{where}";
            // true.ToString() yields "True"; the option tells the base request layer not to build
            // a multipart body.
            var noMulti = new Dictionary<string, string>{ { "NoMultiPart", true.ToString() } };
            // None of the Post helpers accept a file and an option map, so the upload calls the
            // indexer itself inside InvokeWithTokenRefreshAsync to keep retry and refresh.
            return InvokeWithTokenRefreshAsync(async () =>
            {
                var r = await this[endpoint][Requests.POST].InvokeAsync<Response<AttachmentResponse>>(filePath, noMulti);
                return r.Result;
            });
        }

        /// <summary>
        /// Passing null for the fields, the reference-link flag and the page size sends neither
        /// sysparm_fields nor sysparm_exclude_reference_link and uses the default page size of
        /// 1000.
        /// </summary>
        public Task<List<AttachmentResponse>> GetKnowledgeAttachmentsAsync(List<string> knowledgeIds)
        {
            return GetRecordsByConditionAsync<AttachmentResponse>("/api/now/attachment", "table_name%3Dkb_knowledge%5Etable_sys_idIN", knowledgeIds, null, null, null);
        }

        /// <summary>
        /// Reads the whole kb_keyword table, 1000 rows per page, keeping only T's fields.
        /// </summary>
        public Task<List<T>> GetAllKeywordsAsync<T>()
        {
            var endpoint = $"/api/now/table/kb_keyword?{BuildSysparmQuery<T>()}";
            return PaginateWithTokenRefreshAsync<T>(endpoint);
        }

        /// <summary>
        /// Fetches keyword association rows for the given articles in batches of 45 ids
        /// (knowledgeIN &lt;ids&gt;).
        /// </summary>
        public Task<List<T>> GetKeywordAssociationsAsync<T>(List<string> knowledgeIds)
        {
            return GetRecordsByConditionAsync<T>("/api/now/table/kb_knowledge_keyword", "knowledgeIN", knowledgeIds);
        }

        /// <summary>
        /// Inserts a kb_keyword row holding only the keyword text.
        /// </summary>
        public Task<T> InsertKeywordAsync<T>(string keyword)
        {
            var endpoint = $"/api/now/table/kb_keyword?{BuildSysparmQuery<T>()}";
            var request = new KnowledgeKeywordRequest{ Keyword = keyword };
            return PostWithTokenRefreshAsync<KnowledgeKeywordRequest, T>(endpoint, request);
        }

        /// <summary>
        /// Creates an association row; keywords is passed as one string in the Keywords field.
        /// </summary>
        public Task<T> InsertKeywordAssociationsAsync<T>(string knowledgeSysId, string keywords)
        {
            var endpoint = $"/api/now/table/kb_knowledge_keyword?{BuildSysparmQuery<T>()}";
            var request = new KnowledgeKeywordLinkRequest{ Knowledge = knowledgeSysId, Keywords = keywords };
            return PostWithTokenRefreshAsync<KnowledgeKeywordLinkRequest, T>(endpoint, request);
        }

        public Task<R> UpdateKeywordAssociationsAsync<I, R>(string sysId, I newValues)
        {
            var endpoint = $"/api/now/table/kb_knowledge_keyword/{sysId}?{BuildSysparmQuery<R>()}";
            return PatchWithTokenRefreshAsync<I, R>(endpoint, newValues);
        }

        /// <summary>
        /// Deletes one association row by sys_id.
        /// </summary>
        public Task<Unit> DeleteKeywordAssociationsAsync(string sysId)
        {
            var endpoint = $"/api/now/table/kb_knowledge_keyword/{sysId}";
            return DeleteWithTokenRefreshAsync(endpoint);
        }

        /// <summary>
        /// Returns false and deletes nothing when any association still refers to the keyword;
        /// otherwise it deletes the kb_keyword row and returns true.
        /// </summary>
        public async Task<bool> DeleteKeywordIfNotUsedAsync(string sysId)
        {
            // LIKE matches association rows whose keywords value contains sysId anywhere, not only
            // rows equal to it.
            var where = $"sysparm_query=keywordsLIKE{sysId}";
            var endpoint = $"/api/now/table/kb_knowledge_keyword?{where}&sysparm_fields=sys_id&sysparm_limit=1";
            // Only the count is used: rows are requested with sys_id as the only field and limit
            // 1, and each one deserializes into the memberless Unit.
            var keywordsNum = (await GetWithTokenRefreshAsync<List<Unit>>(endpoint)).Count;
            if (keywordsNum > 0)
            {
                return false;
            }

            // The check and the delete are two separate requests, so an association made between
            // them is not seen.
            await DeleteWithTokenRefreshAsync($"/api/now/table/kb_keyword/{sysId}");
            return true;
        }

        /// <summary>
        /// Reads the whole label table, 1000 rows per page.
        /// </summary>
        public Task<List<T>> GetAllTagsAsync<T>()
        {
            var endpoint = $"/api/now/table/label?{BuildSysparmQuery<T>()}";
            return PaginateWithTokenRefreshAsync<T>(endpoint);
        }

        /// <summary>
        /// Returns label_entry rows whose table is kb_knowledge and whose table_key is one of the
        /// given ids, in batches of 45.
        /// </summary>
        public Task<List<T>> GetTagEntriesWithTokenRefreshAsync<T>(List<string> knowledgeIds)
        {
            return GetRecordsByConditionAsync<T>("api/now/table/label_entry", "table%3Dkb_knowledge%5Etable_keyIN", knowledgeIds);
        }

        /// <summary>
        /// Creates a label row holding only its name.
        /// </summary>
        public Task<T> InsertTagWithTokenRefreshAsync<T>(string name)
        {
            var endpoint = $"/api/now/table/label?{BuildSysparmQuery<T>()}";
            var request = new TagRequest{ Name = name };
            return PostWithTokenRefreshAsync<TagRequest, T>(endpoint, request);
        }

        /// <summary>
        /// Links a label to one kb_knowledge row; Table is fixed to kb_knowledge.
        /// </summary>
        public Task<T> InsertTagEntryWithTokenRefreshAsync<T>(string knowledgeSysId, string tagSysId)
        {
            var endpoint = $"/api/now/table/label_entry?{BuildSysparmQuery<T>()}";
            var request = new TagEntryRequest{ Table = "kb_knowledge", TableKey = knowledgeSysId, Label = tagSysId };
            return PostWithTokenRefreshAsync<TagEntryRequest, T>(endpoint, request);
        }

        /// <summary>
        /// Deletes one label_entry row by sys_id.
        /// </summary>
        public Task<Unit> DeleteTagEntryWithTokenRefreshAsync(string sysId)
        {
            var endpoint = $"/api/now/table/label_entry/{sysId}";
            return DeleteWithTokenRefreshAsync(endpoint);
        }

        /// <summary>
        /// Same check-then-delete pattern as DeleteKeywordIfNotUsedAsync, but the label match uses
        /// '=' (%3D), not LIKE.
        /// </summary>
        public async Task<bool> DeleteTagIfNotUsedAsync(string sysId)
        {
            var where = $"sysparm_query=label%3D{sysId}";
            var endpoint = $"/api/now/table/label_entry?{where}&sysparm_fields=sys_id&sysparm_limit=1";
            var tagsNum = (await GetWithTokenRefreshAsync<List<Unit>>(endpoint)).Count;
            if (tagsNum > 0)
            {
                return false;
            }

            await DeleteWithTokenRefreshAsync($"/api/now/table/label/{sysId}");
            return true;
        }

        /// <summary>
        /// Reflects over T's public properties once and caches the result, so later calls for the
        /// same T do no reflection.
        /// </summary>
        private (bool referenceLinkVariablePresent, string fields) GetDataContractInfo<T>()
        {
            var type = typeof(T);
            if (_dataContractsInfo.TryGetValue(type, out var result))
            {
                return result;
            }

            var fieldsList = new List<string>();
            var referenceLinkVariablePresent = false;
            // Property order follows GetProperties, and it decides the order of the names in
            // sysparm_fields.
            foreach (var p in type.GetProperties())
            {
                // Properties without DataMember are left out of the field list but still count for
                // the Reference check below.
                var attribute = p.GetCustomAttribute<DataMemberAttribute>();
                if (attribute != null)
                {
                    fieldsList.Add(attribute.Name);
                }

                // Any one property of type Reference is enough; the flag then stops
                // sysparm_exclude_reference_link=true from being sent.
                if (!referenceLinkVariablePresent && p.PropertyType == typeof(Reference))
                {
                    referenceLinkVariablePresent = true;
                }
            }

            // Stores and returns in one expression. Example: DataMember names sys_id and name with
            // no Reference property give (false, "sys_id%2Cname").
            return _dataContractsInfo[type] = (referenceLinkVariablePresent, string.Join("%2C", fieldsList));
        }

        /// <summary>
        /// Runs the operation through the retry loop; if it fails with an exception that looks like
        /// an expired token, it fetches a new token and runs it once more. A second such failure is
        /// not caught again.
        /// </summary>
        private async Task<T> InvokeWithTokenRefreshAsync<T>(Func<Task<T>> operationAsync)
        {
            try
            {
                return await ExecuteWithRetryAsync(operationAsync);
            }
            catch (HttpWebException ex) when (IsPossiblyExpiredToken(ex))
            {
                // The token refresh has its own retry loop, so a transport failure while
                // refreshing is also retried before giving up.
                await RefreshAccessTokenWithRetryAsync();
                return await ExecuteWithRetryAsync(operationAsync);
            }
        }

        /// <summary>
        /// ACL validation failures are treated like expiry, so either one triggers a single refresh
        /// and rerun.
        /// </summary>
        public static bool IsPossiblyExpiredToken(Exception e)
        {
            return e is ServiceNowTokenExpiredException or ServiceNowAclValidationException;
        }

        /// <summary>
        /// Stores the new access token in the base Token property, which later requests through the
        /// indexer use.
        /// </summary>
        private async Task RefreshAccessTokenWithRetryAsync()
        {
            Token = await ExecuteWithRetryAsync(RefreshAsync);
        }

        /// <summary>
        /// Retries only HttpRequestException, sleeping with exponential backoff and jitter; any
        /// other exception leaves at once. There are at most four attempts: the waits fall in
        /// 500–999 ms, 1000–1999 ms and 2000–3999 ms, and the fourth failure is rethrown.
        /// </summary>
        private async Task<T> ExecuteWithRetryAsync<T>(Func<Task<T>> operationAsync)
        {
            // Counts retries, not attempts: three retries allow four calls in all.
            var retriesLeft = 3;
            var delayMs = 500; // Initial delay in milliseconds

            T result;
            while (true)
            {
                try
                {
                    // The factory is called again on every attempt, so each retry sends a fresh
                    // request.
                    result = await operationAsync.Invoke();
                    break;
                }
                catch (HttpRequestException)
                {
                    // Plain throw keeps the original exception and stack trace.
                    if (retriesLeft == 0)
                    {
                        throw;
                    }

                    // Wait before retrying with exponential backoff and jitter
                    await Task.Delay(delayMs + _random.Next(delayMs));
                    // The delay doubles after each wait, so the next range is twice as wide.
                    retriesLeft -= 1;
                    delayMs *= 2;
                }
            }

            return result;
        }

        /// <summary>
        /// GET helper: unwraps the Result of the JSON envelope, with retry and refresh around it.
        /// </summary>
        private Task<T> GetWithTokenRefreshAsync<T>(string endpoint)
        {
            return InvokeWithTokenRefreshAsync(async () =>
            {
                var response = await this[endpoint][Requests.GET].InvokeAsync<Response<T>>();
                // A null envelope is reported as ServiceNowUnexpectedResponseException; since that
                // is not an expired-token type, it is not retried or refreshed.
                if (response != null)
                {
                    return response.Result;
                }

                throw new ServiceNowUnexpectedResponseException();
            });
        }

        /// <summary>
        /// DELETE helper; nothing is read from the response, so Unit.Value stands in as the result.
        /// </summary>
        private Task<Unit> DeleteWithTokenRefreshAsync(string endpoint)
        {
            return InvokeWithTokenRefreshAsync(async () =>
            {
                await this[endpoint][Requests.DELETE].InvokeAsync();
                return Unit.Value;
            });
        }

        private Task<R> PostWithTokenRefreshAsync<I, R>(string endpoint, I item)
        {
            return InvokeWithTokenRefreshAsync(async () =>
            {
                var response = await this[endpoint][Requests.POST].InvokeAsync<Response<R>, I>(item);
                if (response != null)
                {
                    return response.Result;
                }

                throw new ServiceNowUnexpectedResponseException();
            });
        }

        /// <summary>
        /// POST with no body, used for action endpoints such as checkout, recall and the versioning
        /// status call.
        /// </summary>
        private Task<T> PostWithTokenRefreshAsync<T>(string endpoint)
        {
            return InvokeWithTokenRefreshAsync(async () =>
            {
                var response = await this[endpoint][Requests.POST].InvokeAsync<Response<T>>();
                if (response != null)
                {
                    return response.Result;
                }

                throw new ServiceNowUnexpectedResponseException();
            });
        }

        /// <summary>
        /// PATCH helper; unlike the GET and POST helpers it has no null check on the envelope
        /// before reading Result.
        /// </summary>
        private Task<R> PatchWithTokenRefreshAsync<I, R>(string endpoint, I item)
        {
            return InvokeWithTokenRefreshAsync(async () =>
            {
                var response = await this[endpoint][Requests.PATCH].InvokeAsync<Response<R>, I>(item);
                return response.Result;
            });
        }

        /// <summary>
        /// Reads every page of a query through the refresh-aware GET. Pages are fetched one after
        /// another and appended in order, so the result keeps server order across pages.
        /// </summary>
        private async Task<List<T>> PaginateWithTokenRefreshAsync<T>(string path, int limit = 1000)
        {
            // Picks '&' when the path already has a query string, so the paging parameters join it
            // correctly.
            var delimiter = path.Contains("?") ? "&" : "?";
            var all = new List<T>();
            var offset = 0;
            int? totalCount = null;

            var i = 0;
            while (true)
            {
                // Append query parameters
                var url = $"{path}{delimiter}sysparm_limit={limit}&sysparm_offset={offset}";

                // Invoke the request
                var items = await GetWithTokenRefreshAsync<List<T>>(url);
                all.AddRange(items);

                // Retrieve total count from headers
                if (i == 0 && ResponseHeaders.TryGetValue("X-Total-Count", out var totalHeaderValues) && totalHeaderValues is { Length: 1 } && int.TryParse(totalHeaderValues[0], out var totalParsed))
                {
                    // The total is read once, after the first page, and only when the header has
                    // exactly one value that parses as an int; otherwise the loop relies on an
                    // empty page to stop.
                    totalCount = totalParsed;
                }

                // Update offset and check stopping condition
                offset += limit;
                // Because && binds tighter than ||, this means: a known total has been reached, or
                // there is no total and the page came back empty. Example: total 2500 and limit
                // 1000 give offsets 0, 1000 and 2000, then 3000 ≥ 2500 ends the loop after three
                // requests; with no header, a fourth request returning nothing ends it.
                if (totalCount.HasValue && offset >= totalCount.Value || !totalCount.HasValue && items.Count == 0)
                {
                    break;
                }

                i++;
            }

            return all;
        }

        /// <summary>
        /// Splits ids into IN batches and pages through each one, joining all rows in batch order.
        /// No duplicate removal is done, so repeated ids can return repeated rows.
        /// </summary>
        private async Task<List<T>> GetRecordsByConditionAsync<T>(string baseUrl, string sysparmQuery, List<string> ids, string fieldsOptional, bool? excludeReferenceLink, int? pageSize)
        {
            // An empty list returns at once without a request; otherwise the first batch would
            // start with a nonexistent element.
            if (ids.Count == 0)
            {
                return new List<T>(0);
            }

            var sysparmList = new List<string>();
            if (fieldsOptional != null)
            {
                sysparmList.Add($"sysparm_fields={fieldsOptional}");
            }

            if (excludeReferenceLink != null)
            {
                // A bool inside string interpolation gives "True" or "False".
                sysparmList.Add($"sysparm_exclude_reference_link={(bool)excludeReferenceLink}");
            }

            // sysparm_query has to be the last parameter, because the id list below is appended
            // straight onto it, right after the IN operator.
            sysparmList.Add($"sysparm_query={sysparmQuery}");
            var sysparms = string.Join("&", sysparmList);
            var prefix = $"{baseUrl}?{sysparms}";
            // Caps how many ids go into one IN clause, which also keeps each URL to a bounded
            // length.
            const int maxCount = 45; // per https://docs.servicenow.com/en-US/bundle/washingtondc-platform-administration/page/get-started/api-cheat-sheet/concept/api-query-processing.html
            var result = new List<T>(ids.Count);
            var offset = 0;

            while (offset < ids.Count)
            {
                // Builds "id1%2Cid2..." with %2C as the encoded comma. Example: 100 ids give three
                // batches of 45, 45 and 10, namely ids 0–44, 45–89 and 90–99.
                var sb = new StringBuilder(ids[offset]);
                for (var i = 1; i < maxCount && offset + i < ids.Count; ++i)
                {
                    sb.Append("%2C");
                    sb.Append(ids[offset + i]);
                }

                var url = prefix + sb;
                List<T> pageResult;
                // Only a non-null page size overrides the paginator's default of 1000.
                if (pageSize != null)
                {
                    pageResult = await PaginateWithTokenRefreshAsync<T>(url, (int)pageSize);
                }
                else
                {
                    pageResult = await PaginateWithTokenRefreshAsync<T>(url);
                }

                result.AddRange(pageResult);
                // The offset steps by the full batch size; the final short batch ends the loop
                // because the offset then passes ids.Count.
                offset += maxCount;
            }

            return result;
        }

        /// <summary>
        /// Convenience form: fields come from T's DataMember names, and reference links are
        /// excluded unless T has a Reference property.
        /// </summary>
        private Task<List<T>> GetRecordsByConditionAsync<T>(string baseUrl, string query, List<string> ids)
        {
            var (referenceLinkVariablePresent, fieldsList) = GetDataContractInfo<T>();
            return GetRecordsByConditionAsync<T>(baseUrl, query, ids, fieldsList, !referenceLinkVariablePresent, null);
        }

        /// <summary>
        /// Example: fields sys_id and name with no Reference property give
        /// "sysparm_fields=sys_id%2Cname&amp;sysparm_exclude_reference_link=true".
        /// </summary>
        private string BuildSysparmQuery<T>()
        {
            var (referenceLinkVariablePresent, fieldsList) = GetDataContractInfo<T>();
            var dataContractInfoSysparm = new List<string>
            {
                "sysparm_fields=" + fieldsList
            };

            // When T holds Reference properties the link objects are kept, presumably so those
            // properties have data to bind to.
            if (!referenceLinkVariablePresent)
            {
                dataContractInfoSysparm.Add("sysparm_exclude_reference_link=true");
            }

            return string.Join("&", dataContractInfoSysparm);
        }

        /// <summary>
        /// Requests and responses are serialized as JSON through the base Encoder.
        /// </summary>
        public ServiceNowClient()
        {
            Encoder = Codecs.Json;
        }

        /// <summary>
        /// Fetches a new access token from the OAuth token endpoint with the stored credentials and
        /// returns only the access token string. The new modifier hides a base member of the same
        /// name.
        /// </summary>
        [Endpoint("/oauth_token.do")]
        public new async Task<string> RefreshAsync()
        {
            // The three credential values are handed to GetEndpoint, which resolves the endpoint
            // for this request.
            var endpoint = GetEndpoint(_clientId, _clientSecret, _refreshToken);
            // The grant type follows the Init method used; RefreshToken is null in
            // client-credentials mode.
            var r = new TokenRequest
            {
                RefreshToken = _refreshToken,
                GrantType = _usesClientCredentials ? "client_credentials" : "refresh_token",
                ClientId = _clientId,
                ClientSecret = _clientSecret
            };

            // The form-encoded credentials are the POST payload; the reply is read directly as
            // TokenResponse, not through the Response envelope.
            var result = await this[endpoint][Requests.POST].InvokeAsync<TokenResponse>(r.FormEncodedQuery);
            // A null reply becomes ServiceNowUnexpectedResponseException, which the retry loop
            // does not retry.
            if (result == null) throw new ServiceNowUnexpectedResponseException();
            return result.AccessToken;
        }

        /// <summary>
        /// Same paging logic as PaginateWithTokenRefreshAsync but with a default page size of 100,
        /// and with direct indexer calls that have no retry, no token refresh and no null-envelope
        /// check.
        /// </summary>
        public async Task<List<T>> PaginateAsync<T>(string req, int limit = 100)
        {
            var all = new List<T>();
            var offset = 0;
            int? totalCount = null;

            var i = 0;
            while (true)
            {
                var pagination = $"sysparm_limit={limit}";
                pagination = $"{pagination}&sysparm_offset={offset}";
                var url = req.Contains("?")
                    ? $"{req}&{pagination}"
                    : $"{req}?{pagination}";

                // The envelope's Result is read directly, so a null response here raises
                // NullReferenceException.
                var result = (await this[url][Requests.GET].InvokeAsync<Response<List<T>>>()).Result;
                all.AddRange(result);

                if (i == 0 &&
                    ResponseHeaders.TryGetValue("X-Total-Count", out var totalHeaderValues) &&
                    totalHeaderValues is { Length: 1 } && int.TryParse(totalHeaderValues[0], out var totalParsed))
                {
                    totalCount = totalParsed;
                }

                offset += limit;
                // Same stopping rule as the private paginator: a reached total, or an empty page
                // when no total header was seen.
                if (totalCount.HasValue && offset >= totalCount.Value || !totalCount.HasValue && result.Count == 0)
                {
                    break;
                }

                i++;
            }

            return all;
        }

        /// <summary>
        /// Pages through every attachment record using the default page size of 100.
        /// </summary>
        [Endpoint(endpoint: "/api/now/attachment")]
        public async Task<List<AttachmentResponse>> GetAttachmentsAsync()
        {
            var endpoint = GetEndpoint();
            var m = await PaginateAsync<AttachmentResponse>(endpoint);
            return m;
        }

        /// <summary>
        /// Fetch attachments using a Response Model Name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public async Task<List<AttachmentResponse>> GetAttachmentsAsync<T>()
        {
            // The table name comes from T's DataContract Name; when T has no such attribute, null
            // is passed on as the table name.
            return await GetAttachmentsAsync(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name);
        }

        /// <summary>
        /// Fetch attachments by Table Name
        /// </summary>
        /// <param name="tableName">The tableName query string value.</param>
        [Endpoint(endpoint: "/api/now/attachment?sysparm_query=table_name%3D{tableName}")]
        public async Task<List<AttachmentResponse>> GetAttachmentsAsync(string tableName)
        {
            // Resolves the table-name template and pages through the results.
            var endpoint = GetEndpoint(tableName);
            var m = await PaginateAsync<AttachmentResponse>(endpoint);
            return m;
        }

        /// <summary>
        /// Get Attachments using a Response Model Name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sysId"></param>
        /// <returns></returns>
        public async Task<List<AttachmentResponse>> GetArticleAttachmentsAsync<T>(string sysId)
        {
            // The sysId argument goes into the attFileName parameter, which fills the table_sys_id
            // slot of the target's endpoint template.
            return await GetArticleAttachmentsAsync(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name, sysId);
        }

        /// <summary>
        /// Fetch attachments by Table Name and Attachment FileName
        /// </summary>
        /// <param name="tableName">The tableName query string value.</param>
        /// <param name="attFileName">The attFileName query string value.</param>
        [Endpoint(endpoint: "/api/now/attachment?sysparm_query=table_name%3D{tableName}%5Etable_sys_id%3D{attFileName}")]
        public async Task<List<AttachmentResponse>> GetArticleAttachmentsAsync(string tableName, string attFileName)
        {
            // A single GET with no paging, so only the first page the server returns is read.
            var endpoint = GetEndpoint(tableName, attFileName);
            var r = (await this[endpoint][Requests.GET].InvokeAsync<Response<List<AttachmentResponse>>>()).Result;
            return r;
        }

        /// <summary>
        /// Fetching attachments using Response Model Name and Attachment FileName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="attFileName"></param>
        /// <returns></returns>
        public async Task<List<AttachmentResponse>> GetAttachmentsAsync<T>(string attFileName)
        {
            // Resolves T's contract name to a table name and filters by file name.
            return await GetAttachmentsAsync(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name, attFileName);
        }

        /// <summary>
        /// Query attachments by Table Name and Attachment FileName
        /// </summary>
        /// <param name="tableName">The tableName query string value.</param>
        /// <param name="attFileName">The attFileName query string value.</param>
        [Endpoint(endpoint: "/api/now/attachment?sysparm_query=table_name%3D{tableName}%5Efile_name%3D{attFileName}")]
        public async Task<List<AttachmentResponse>> GetAttachmentsAsync(string tableName, string attFileName)
        {
            // Single GET filtered by table_name and file_name, with no paging.
            var endpoint = GetEndpoint(tableName, attFileName);
            var r = (await this[endpoint][Requests.GET].InvokeAsync<Response<List<AttachmentResponse>>>()).Result;
            return r;
        }

        /// <summary>
        /// Get Attachments By Table Sys ID And FileName
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sysId"></param>
        /// <param name="attFileName"></param>
        /// <returns></returns>
        public async Task<List<AttachmentResponse>> GetAttachmentsAsync<T>(string sysId, string attFileName)
        {
            // Three-condition filter, with the table name taken from T's contract name.
            return await GetAttachmentsAsync(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name, sysId, attFileName);
        }

        /// <summary>
        /// Query attachments by Table Name, Table Sys ID and Attachment FileName
        /// </summary>
        /// <param name="tableName">The tableName query string value.</param>
        /// <param name="tableSysId">The tableSysId query string value.</param>
        /// <param name="attFileName">The attFileName query string value.</param>
        [Endpoint(endpoint: "/api/now/attachment?sysparm_query=table_name%3D{tableName}%5Etable_sys_id%3D{tableSysId}%5Efile_name%3D{attFileName}")]
        public async Task<List<AttachmentResponse>> GetAttachmentsAsync(string tableName, string tableSysId, string attFileName)
        {
            // Single GET matching table name, table sys_id and file name together.
            var endpoint = GetEndpoint(tableName, tableSysId, attFileName);
            var r = (await this[endpoint][Requests.GET].InvokeAsync<Response<List<AttachmentResponse>>>()).Result;
            return r;
        }

        /// <summary>
        /// Get attachment metadata.
        /// </summary>
        /// <param name="sysId">The id</param>
        [Endpoint(endpoint: "/api/now/attachment/{sys_id}")]
        public async Task<AttachmentResponse> GetAttachmentAsync(string sysId)
        {
            // Reads the attachment's metadata record.
            var endpoint = GetEndpoint(sysId);
            var r = (await this[endpoint][Requests.GET].InvokeAsync<Response<AttachmentResponse>>()).Result;
            return r;
        }

        /// <summary>
        /// Upload a file attachment
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableSysId"></param>
        /// <param name="fname"></param>
        /// <returns></returns>
        public async Task<AttachmentResponse> CreateAttachmentAsync<T>(string tableSysId, IUrl fname)
        {
            return await CreateAttachmentAsync(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name, tableSysId, fname);
        }

        /// <summary>
        /// Same upload request as UploadKnowledgeAttachmentAsync, but with any table name, the file
        /// name taken from the IUrl, and no retry or refresh.
        /// </summary>
        public async Task<AttachmentResponse> CreateAttachmentAsync(string tableName, string tableSysId, IUrl fname)
        {
            var where = $"table_name={tableName}&table_sys_id={tableSysId}&file_name={fname.GetFileNameAndExtension()}";
            var endpoint = $"/api/now/attachment/file?{where}";
            var noMulti = new Dictionary<string, string>{ { "NoMultiPart", true.ToString() } };
            // NoMultiPart set to "True" asks the base layer to send the file without a multipart
            // wrapper.
            var r = await this[endpoint][Requests.POST].InvokeAsync<Response<AttachmentResponse>>(fname, noMulti);
            return r.Result;
        }

        /// <summary>
        /// Delete attachment by sysId.
        /// </summary>
        /// <param name="sysId">The id</param>
        [Endpoint(endpoint: "/api/now/attachment/{sysId}")]
        public async Task DeleteAttachmentAsync(string sysId)
        {
            // Sends a DELETE to the resolved attachment endpoint, with no retry or token refresh.
            var endpoint = GetEndpoint(sysId);
            await this[endpoint][Requests.DELETE].InvokeAsync();
        }

        /// <summary>
        /// Query all records from the specified table by Table Name supplied
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table">The table name query string value.</param>
        [Endpoint(endpoint: "/api/now/table/{table}")]
        protected async Task<List<T>> QueryAllAsync<T>(string table)
        {
            // Pages through the whole table, 100 rows per page, with no field restriction.
            var endpoint = GetEndpoint(table);
            var m = await PaginateAsync<T>(endpoint);
            return m;
        }

        /// <summary>
        /// Query all records from the specified table by using the model name
        /// </summary>
        /// <typeparam name="T">Model Name.</typeparam>
        protected async Task<List<T>> QueryAllAsync<T>()
        {
            // Table name taken from T's DataContract Name.
            return await QueryAllAsync<T>(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name);
        }

        /// <summary>
        /// Query by specified table name and the parameter and value
        /// e.g.  Query from the kb_knowledge Table where the UserName = System, custom parameter and values are UserName and System
        /// </summary>
        /// <typeparam name="T">The model name.</typeparam>
        /// <param name="table">The table name query string value.</param>
        /// <param name="param">The parameter to search.</param>
        /// <param name="val">The value of the parameter.</param>
        [Endpoint(endpoint: "/api/now/table/{table}?{param}={val}")]
        protected async Task<List<T>> QueryWithParameterAsync<T>(string table, string param, string val)
        {
            // param and val are placed into a param=val query string template; only the first page
            // returned is read.
            var endpoint = GetEndpoint(table, param, val);
            var r = (await this[endpoint][Requests.GET].InvokeAsync<Response<List<T>>>()).Result;
            return r;
        }

        /// <summary>
        /// Table name taken from T's DataContract Name.
        /// </summary>
        protected async Task<List<T>> QueryWithParameterAsync<T>(string param, string val)
        {
            return await QueryWithParameterAsync<T>(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name, param, val);
        }

        /// <summary>
        /// Query for a specific row of the specified table
        /// </summary>
        /// <typeparam name="T">Model Name.</typeparam>
        /// <param name="table">The table name query string value.</param>
        /// <param name="tid">The task id.</param>
        [Endpoint(endpoint: "/api/now/table/{table}/{tid}")]
        protected async Task<T> QueryAsync<T>(string table, string tid)
        {
            // Fetches one row by table and sys_id.
            var endpoint = GetEndpoint(table, tid);
            var r = (await this[endpoint][Requests.GET].InvokeAsync<Response<T>>()).Result;
            return r;
        }

        protected async Task<T> QueryAsync<T>(string tid)
        {
            // Table name taken from T's DataContract Name.
            return await QueryAsync<T>(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name, tid);
        }

        /// <summary>
        /// Insert an item in the specified table.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="table">The table name query string value.</param>
        /// <param name="item">Specifies the item to be inserted in the specified table.</param>
        [Endpoint(endpoint: "/api/now/table/{table}")]
        protected async Task<T> InsertAsync<T, V>(string table, V item)
        {
            // The item is passed to GetEndpoint as well as being sent as the POST body.
            var endpoint = GetEndpoint(table, item);
            var result = (await this[endpoint][Requests.POST].InvokeAsync<Response<T>, V>(item)).Result;
            return result;
        }

        protected async Task<T> InsertAsync<T, V>(V item)
        {
            // The table comes from the request type V, not the response type T.
            return await InsertAsync<T, V>(typeof(V).GetCustomAttribute<DataContractAttribute>()?.Name, item);
        }

        /**
		 * Update
		 */

        /// <summary>
        /// Update an item in the specified table. The sys_id of the provided item will be used for updating
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="V"></typeparam>
        /// <param name="table">The table name query string value.</param>
        /// <param name="tid">The task sys id.</param>
        [Endpoint(endpoint: "/api/now/table/{table}/{tid}")]
        protected async Task<T> UpdateAsync<T, V>(string table, V tid)
        {
            // Precondition: tid must be a SysCommon<string>; otherwise the as cast yields null and
            // reading SysId throws NullReferenceException.
            var endpoint = GetEndpoint(table, (tid as SysCommon<string>).SysId);
            var result = (await this[endpoint][Requests.PATCH].InvokeAsync<Response<T>, V>(tid)).Result;
            return result;
        }

        protected async Task<T> UpdateAsync<T, V>(V item)
        {
            // Table name from V's DataContract Name; the row updated is the one given by the
            // item's own SysId.
            return await UpdateAsync<T, V>(typeof(V).GetCustomAttribute<DataContractAttribute>()?.Name, item);
        }

        /// <summary>
        ///  Delete a record in the specified table.
        /// </summary>
        /// <typeparam name="T">The model.</typeparam>
        /// <param name="table">The table name query string value.</param>
        /// <param name="tid">The record sys id.</param>
        /// <returns></returns>
        [Endpoint(endpoint: "/api/now/table/{table}/{tid}")]
        protected async Task DeleteAsync<T>(string table, T tid)
        {
            // Same SysCommon<string> precondition as UpdateAsync; the sys_id of the item picks the
            // row.
            var endpoint = GetEndpoint(table, (tid as SysCommon<string>).SysId);
            // The item is also passed as the DELETE payload.
            await this[endpoint][Requests.DELETE].InvokeAsync<T>(tid);
        }

        /// <summary>
        /// Delete Record In Specified Table By Model And Sys Id
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        protected async Task DeleteAsync<T>(T item)
        {
            // Table name from T's DataContract Name; only the item's SysId matters for the target
            // row.
            await DeleteAsync(typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name, item);
        }

        /// <summary>
        /// Get user.
        /// </summary>
        public async Task<List<UserResponse>> GetUserAsync(string userName)
        {
            // Filters sys_user-style records by user_name through the parameter query, reading one
            // page.
            return await QueryWithParameterAsync<UserResponse>("user_name", userName);
        }

        /// <summary>
        /// Get user roles
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Endpoint(endpoint: "/api/global/user_role_inheritance?user_sysid={id}")]
        public async Task<UserRoleInheritance> GetUserRoleInheritanceAsync(string id)
        {
            // The response is read as UserRoleInheritance directly, without the Response envelope
            // used elsewhere.
            var endpoint = GetEndpoint(id);
            return await this[endpoint][Requests.GET].InvokeAsync<UserRoleInheritance>();
        }

        // Knowledge Base
        /// <summary>
        /// Get a list of existing knowledge bases.
        /// </summary>
        public async Task<List<KnowledgeBaseResponse>> GetKnowledgeBasesAsync()
        {
            // Pages through the table named by KnowledgeBaseResponse's DataContract.
            var r = await QueryAllAsync<KnowledgeBaseResponse>();
            return r;
        }

        /// <summary>
        /// Get specific knowledge base from the ServiceNow platform.
        /// </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        public async Task<KnowledgeBaseResponse> GetKnowledgeBaseAsync(string tid)
        {
            // One knowledge base by sys_id.
            return await QueryAsync<KnowledgeBaseResponse>(tid);
        }

        // Knowledge Categories
        /// <summary>
        /// Get a list of existing knowledge categories.
        /// </summary>
        public async Task<List<KnowledgeCategoryResponse>> GetKnowledgeCategoriesAsync()
        {
            // Pages through every category row.
            var r = await QueryAllAsync<KnowledgeCategoryResponse>();
            return r;
        }

        /// <summary>
        /// Get specific knowledge category from the ServiceNow platform.
        /// </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        public async Task<KnowledgeCategoryResponse> GetKnowledgeCategoryAsync(string tid)
        {
            return await QueryAsync<KnowledgeCategoryResponse>(tid);
        }

        /// <summary>
        /// Insert an knowledge category in the ServiceNow.
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        public async Task<KnowledgeCategoryResponse> InsertKnowledgeCategoryAsync(KnowledgeCategoryRequest cat)
        {
            // Inserts into the table named by KnowledgeCategoryRequest's DataContract.
            return await InsertAsync<KnowledgeCategoryResponse, KnowledgeCategoryRequest>(cat);
        }

        /// <summary>
        /// Insert an knowledge category in the ServiceNow.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public async Task<KnowledgeCategoryResponse> InsertKnowledgeCategoryAsync(string title)
        {
            return await InsertKnowledgeCategoryAsync(new KnowledgeCategoryRequest { Label = title });
        }

        /// <summary>
        /// Insert an knowledge category in the ServiceNow.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="pid"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public async Task<KnowledgeCategoryResponse> InsertKnowledgeCategoryAsync(string title, string pid, string table)
        {
            // Sets the parent id and the parent table together with the label.
            return await InsertKnowledgeCategoryAsync(new KnowledgeCategoryRequest { ParentId = pid, ParentTable = table, Label = title });
        }

        /// <summary>
        /// Update an knowledge category in the ServiceNow.
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        public async Task<KnowledgeCategoryResponse> UpdateKnowledgeCategoryAsync(KnowledgeCategoryRequest cat)
        {
            // Updates the row chosen by cat.SysId.
            var r = await UpdateAsync<KnowledgeCategoryResponse, KnowledgeCategoryRequest>(cat);
            return r;
        }

        /// <summary>
        /// Update knowledge category with specific sysId and name.
        /// </summary>
        public async Task<KnowledgeCategoryResponse> UpdateKnowledgeCategoryAsync(string tid, string title, string pid)
        {
            // The title is written to both FullCategory and Label, and the parent is replaced with
            // pid.
            return await UpdateKnowledgeCategoryAsync(new KnowledgeCategoryRequest { SysId = tid, FullCategory = title, Label = title, ParentId = pid });
        }

        /// <summary>
        /// Update knowledge category with specific sysId and name.
        /// </summary>
        public async Task<KnowledgeCategoryResponse> UpdateKnowledgeCategoryAsync(string tid, string title)
        {
            // Renames a category without touching its parent.
            return await UpdateKnowledgeCategoryAsync(new KnowledgeCategoryRequest { SysId = tid, FullCategory = title, Label = title });
        }

        // Knowledge Base Articles
        /// <summary>
        /// Get a list of existing knowledge base articles.
        /// </summary>
        public async Task<List<KnowledgeBaseArticleResponse>> GetKnowledgeArticlesAsync()
        {
            // Pages through every article row, 100 per page, with all fields.
            var r = await QueryAllAsync<KnowledgeBaseArticleResponse>();
            return r;
        }

        /// <summary>
        /// Get specific knowledge base article from the ServiceNow platform.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> GetKnowledgeArticleAsync(string tid)
        {
            return await QueryAsync<KnowledgeBaseArticleResponse>(tid);
        }

        /// <summary>
        /// Insert an article base.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> InsertKnowledgeArticleAsync(string title, string body, string cid, string kid)
        {
            // New articles get ValidToDate as their validity end in literal form.
            return await InsertKnowledgeArticleAsync(new KnowledgeBaseArticleRequest
            {
                Text = body,
                ShortDescription = title,
                KnowledgeBaseCategory = cid,
                KnowledgeBase = kid,
                ValidToLiteral = ValidToDate
            });
        }

        /// <summary>
        /// Insert knowledge base article.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> InsertKnowledgeArticleAsync(KnowledgeBaseArticleRequest art)
        {
            // Inserts into the table named by KnowledgeBaseArticleRequest's DataContract.
            var r = await InsertAsync<KnowledgeBaseArticleResponse, KnowledgeBaseArticleRequest>(art);
            return r;
        }

        /// <summary>
        /// Update knowledge base article.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> UpdateKnowledgeArticleAsync(string sysId, string title, string body, string knowledgeBaseId, string categoryId, string workflowState)
        {
            // The workflow state is sent as a literal string through WorkflowStateLiteral.
            return await UpdateKnowledgeArticleAsync(new KnowledgeBaseArticleRequest
            {
                SysId = sysId,
                Text = body,
                ShortDescription = title,
                KnowledgeBase = knowledgeBaseId,
                KnowledgeBaseCategory = categoryId,
                WorkflowStateLiteral = workflowState
            });
        }

        /// <summary>
        /// Update knowledge base article.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> UpdateKnowledgeArticleStateAsync(string sysId, WorkflowState workflowState)
        {
            // Sends only the sys_id and the typed workflow state, changing the state alone.
            return await UpdateKnowledgeArticleAsync(new KnowledgeBaseArticleRequest
            {
                SysId = sysId,
                WorkflowState = workflowState
            });
        }

        /// <summary>
        /// Update knowledge base article.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> UpdateKnowledgeArticleAsync(KnowledgeBaseArticleRequest art)
        {
            // Updates the row chosen by art.SysId.
            return await UpdateAsync<KnowledgeBaseArticleResponse, KnowledgeBaseArticleRequest>(art);
        }

        /// <summary>
        /// Delete knowledge base article using Id.
        /// </summary>
        public async Task DeleteKnowledgeArticleAsync(string tid)
        {
            // Builds a request holding only the sys_id, which is all DeleteAsync reads to find the
            // row.
            await DeleteKnowledgeArticleAsync(new KnowledgeBaseArticleRequest { SysId = tid });
        }

        /// <summary>
        /// Delete knowledge base article using the article.
        /// </summary>
        public async Task DeleteKnowledgeArticleAsync(KnowledgeBaseArticleRequest art)
        {
            // Table name from KnowledgeBaseArticleRequest's DataContract.
            await DeleteAsync(art);
        }

        /// <summary>
        /// Article count.
        /// </summary>
        [Endpoint("/api/now/stats/kb_knowledge?sysparm_count=true")]
        public async Task<int> CountKnowledgeArticlesAsync()
        {
            // Asks the stats endpoint for a count and returns the count from the stats body, not a
            // list length.
            var endpoint = GetEndpoint();
            var a = await this[endpoint][Requests.GET].InvokeAsync<Response<StatsResponse>>();
            return a.Result.Stats.Count;
        }

        /// <summary>
        /// Returns the sys_id of every article whose workflow_state differs from excludedState;
        /// %21%3D is the encoded "!=".
        /// </summary>
        public async Task<List<string>> GetKnowledgeArticlesSysIdsAsync(string excludedState)
        {
            var endpoint = $"/api/now/table/kb_knowledge?sysparm_fields=sys_id&sysparm_query=workflow_state%21%3D{excludedState}";
            // Asks for only sys_id with a page size of 30000, so large tables need few requests.
            var resp = await PaginateAsync<KnowledgeBaseArticleResponse>(endpoint, 30000);

            // We return only the list of ids but we keep a structure with a single value as we might want to reuse it
            var res = new List<string>(resp.Count);
            foreach (var r in resp)
            {
                res.Add(r.SysId);
            }

            return res;
        }

        /// <summary>
        /// Returns the subset of ids whose workflow_state is not excludedState, querying in batches
        /// of 50 with one GET per batch.
        /// </summary>
        public async Task<List<string>> GetFilteredKnowledgeArticlesSysIdsAsync(List<string> ids, string excludedState)
        {
            var endpointPrefix = $"/api/now/table/kb_knowledge?sysparm_fields=sys_id&sysparm_query=workflow_state%21%3D{excludedState}%5Esys_idIN"; // plugin limits to 50
            var res = new List<string>(ids.Count);

            // Example: 120 ids give batches of 50, 50 and 20; an empty list skips the loop and
            // returns an empty result. Batches are not paged, so each relies on the server
            // returning every match in one response.
            var ctr = 0;
            while (ctr < ids.Count)
            {
                var sb = new StringBuilder(ids[ctr]);
                for (var i = 1; i < 50 && ctr + i < ids.Count; ++i)
                {
                    sb.Append("%2C");
                    sb.Append(ids[ctr + i]);
                }

                var url = endpointPrefix + sb;
                // Direct call with no retry, no token refresh and no null check.
                var getResult = await this[url][Requests.GET].InvokeAsync<Response<List<KnowledgeBaseArticleResponse>>>();
                var resp = getResult.Result;
                foreach (var r in resp)
                {
                    res.Add(r.SysId);
                }

                ctr += 50;
            }

            return res;
        }

        /// <summary>
        /// Insert an article translation.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> InsertKnowledgeArticleTranslationAsync(string title, string body, string lang, string kid, string pid)
        {
            // A translation is a new article row whose Parent is the source article id, with the
            // language given as a literal string.
            return await InsertKnowledgeArticleAsync(new KnowledgeBaseArticleRequest
            {
                Text = body,
                ShortDescription = title,
                LanguageLiteral = lang,
                KnowledgeBase = kid,
                Parent = pid,
                ValidToLiteral = ValidToDate
            });
        }

        /// <summary>
        /// Update an article translation.
        /// </summary>
        public async Task<KnowledgeBaseArticleResponse> UpdateKnowledgeArticleTranslationAsync(string tid, string title, string body, CultureInfo lang)
        {
            // The update takes the language as a CultureInfo through Language, where the insert
            // uses LanguageLiteral, and it also resets ValidToLiteral.
            return await UpdateKnowledgeArticleAsync(new KnowledgeBaseArticleRequest
            {
                SysId = tid,
                Text = body,
                ShortDescription = title,
                Language = lang,
                ValidToLiteral = ValidToDate
            });
        }

        /// <summary>
        /// Translations are ordinary article rows, so deleting one is an article delete by sys_id.
        /// </summary>
        public async Task DeleteKnowledgeArticleTranslation(string tid)
        {
            await DeleteKnowledgeArticleAsync(tid);
        }

        /// <summary>
        /// Pages through the keyword table named by KnowledgeKeywordResponse's DataContract.
        /// </summary>
        public async Task<List<KnowledgeKeywordResponse>> GetKnowledgeKeywordsAsync()
        {
            var r = await QueryAllAsync<KnowledgeKeywordResponse>();
            return r;
        }

        public async Task<KnowledgeKeywordResponse> GetKnowledgeKeywordAsync(string tid)
        {
            return await QueryAsync<KnowledgeKeywordResponse>(tid);
        }

        /// <summary>
        /// Inserts into the table named by KnowledgeKeywordRequest's DataContract.
        /// </summary>
        public async Task<KnowledgeKeywordResponse> InsertKnowledgeKeywordAsync(KnowledgeKeywordRequest kwd)
        {
            var r = await InsertAsync<KnowledgeKeywordResponse, KnowledgeKeywordRequest>(kwd);
            return r;
        }

        public async Task<KnowledgeKeywordResponse> InsertKnowledgeKeywordAsync(string kwd)
        {
            return await InsertKnowledgeKeywordAsync(new KnowledgeKeywordRequest { Keyword = kwd });
        }

        public async Task<KnowledgeKeywordResponse> UpdateKnowledgeKeywordAsync(KnowledgeKeywordRequest kwd)
        {
            var r = await UpdateAsync<KnowledgeKeywordResponse, KnowledgeKeywordRequest>(kwd);
            return r;
        }

        /// <summary>
        /// Replaces the keyword text of the row with sys_id tid.
        /// </summary>
        public async Task<KnowledgeKeywordResponse> UpdateKnowledgeKeywordAsync(string tid, string kwd)
        {
            return await UpdateKnowledgeKeywordAsync(new KnowledgeKeywordRequest { SysId = tid, Keyword = kwd });
        }

        /// <summary>
        /// Delete by sys_id; the table comes from KnowledgeKeywordRequest's DataContract.
        /// </summary>
        public async Task DeleteKeywordAsync(string tid)
        {
            await DeleteAsync(new KnowledgeKeywordRequest { SysId = tid });
        }

        /// <summary>
        /// Pages through every keyword-to-article link row.
        /// </summary>
        public async Task<List<KnowledgeKeywordLinkResponse>> GetKnowledgeKeywordLinksAsync()
        {
            var r = await QueryAllAsync<KnowledgeKeywordLinkResponse>();
            return r;
        }

        public async Task<KnowledgeKeywordLinkResponse> GetKnowledgeKeywordLinkAsync(string tid)
        {
            return await QueryAsync<KnowledgeKeywordLinkResponse>(tid);
        }

        public async Task<KnowledgeKeywordLinkResponse> InsertKnowledgeKeywordLinkAsync(KnowledgeKeywordLinkRequest kwd)
        {
            var r = await InsertAsync<KnowledgeKeywordLinkResponse, KnowledgeKeywordLinkRequest>(kwd);
            return r;
        }

        public async Task<KnowledgeKeywordLinkResponse> InsertKnowledgeKeywordLinkAsync(string kid, string kbaid)
        {
            // kid goes into Keywords and kbaid into Knowledge.
            return await InsertKnowledgeKeywordLinkAsync(new KnowledgeKeywordLinkRequest { Keywords = kid, Knowledge = kbaid });
        }

        public async Task<KnowledgeKeywordLinkResponse> UpdateKnowledgeKeywordLinkAsync(KnowledgeKeywordLinkRequest kwd)
        {
            var r = await UpdateAsync<KnowledgeKeywordLinkResponse, KnowledgeKeywordLinkRequest>(kwd);
            return r;
        }

        public async Task DeleteKeywordLinkAsync(string tid)
        {
            // Delete by sys_id through KnowledgeKeywordLinkRequest's table.
            await DeleteAsync(new KnowledgeKeywordLinkRequest { SysId = tid });
        }

        /// <summary>
        /// Pages through every tag row.
        /// </summary>
        public async Task<List<TagResponse>> GetTagsAsync()
        {
            var r = await QueryAllAsync<TagResponse>();
            return r;
        }

        public async Task<TagResponse> GetTagAsync(string tid)
        {
            return await QueryAsync<TagResponse>(tid);
        }

        public async Task<TagResponse> InsertTagAsync(TagRequest tr)
        {
            var r = await InsertAsync<TagResponse, TagRequest>(tr);
            return r;
        }

        public async Task<TagResponse> InsertTagAsync(string tag)
        {
            // A tag is created from its name alone.
            return await InsertTagAsync(new TagRequest { Name = tag });
        }

        public async Task DeleteTagAsync(string tid)
        {
            // Delete by sys_id through TagRequest's table.
            await DeleteAsync(new TagRequest { SysId = tid });
        }

        /// <summary>
        /// Pages through every tag entry row.
        /// </summary>
        public async Task<List<TagEntryResponse>> GetTagEntriesAsync()
        {
            var r = await QueryAllAsync<TagEntryResponse>();
            return r;
        }

        public async Task<TagEntryResponse> GetTagEntryAsync(string tid)
        {
            return await QueryAsync<TagEntryResponse>(tid);
        }

        public async Task<TagEntryResponse> InsertTagEntryAsync(TagEntryRequest tr)
        {
            var r = await InsertAsync<TagEntryResponse, TagEntryRequest>(tr);
            return r;
        }

        /// <summary>
        /// tid is the label id, and table with tableKey name the tagged record.
        /// </summary>
        public async Task<TagEntryResponse> InsertTagEntryAsync(string tid, string table, string tableKey)
        {
            return await InsertTagEntryAsync(new TagEntryRequest
            {
                Label = tid,
                Table = table,
                TableKey = tableKey,
            });
        }

        public async Task DeleteTagEntryAsync(string tid)
        {
            // Delete by sys_id through TagEntryRequest's table.
            await DeleteAsync(new TagEntryRequest { SysId = tid });
        }

        /// <summary>
        /// Lists the translated-field rows whose tablename equals T's DataContract Name, reading
        /// one page.
        /// </summary>
        public async Task<List<TranslationFieldResponse>> QueryAllTranslatedFields<T>()
        {
            var r = await QueryWithParameterAsync<TranslationFieldResponse>("tablename", typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name);
            return r;
        }

        /// <summary>
        /// Lists the translated-field rows for one record, matched on documentkey.
        /// </summary>
        public async Task<List<TranslationFieldResponse>> QueryTranslatedFields(string tid)
        {
            var r = await QueryWithParameterAsync<TranslationFieldResponse>("documentkey", tid);
            return r;
        }

        /// <summary>
        /// The table name comes from T's contract; the language is passed as a literal string.
        /// </summary>
        public async Task<TranslationFieldResponse> InsertTranslationField<T>(string field, string value, string docid, string lng)
        {
            return await InsertTranslationField(new TranslationFieldRequest
            {
                TableName = typeof(T).GetCustomAttribute<DataContractAttribute>()?.Name,
                FieldName = field,
                Value = value,
                DocumentId = docid,
                LanguageLiteral = lng
            });
        }

        public async Task<TranslationFieldResponse> InsertTranslationField(TranslationFieldRequest tf)
        {
            var r = await InsertAsync<TranslationFieldResponse, TranslationFieldRequest>(tf);
            return r;
        }

        /// <summary>
        /// Changes only the value of one translated-field row.
        /// </summary>
        public async Task<TranslationFieldResponse> UpdateTranslationField(string tid, string value)
        {
            return await UpdateTranslationField(new TranslationFieldRequest { SysId = tid, Value = value });
        }

        public async Task<TranslationFieldResponse> UpdateTranslationField(TranslationFieldRequest tf)
        {
            var r = await UpdateAsync<TranslationFieldResponse, TranslationFieldRequest>(tf);
            return r;
        }

        public async Task DeleteTranslationField(string tid)
        {
            // Builds a request holding only the sys_id, which DeleteAsync needs to find the row.
            await DeleteTranslationField(new TranslationFieldRequest { SysId = tid });
        }

        public async Task DeleteTranslationField(TranslationFieldRequest tf)
        {
            await DeleteAsync(tf);
        }

        /// <summary>
        /// Pages through the plugin table named by SysPluginResponse's DataContract.
        /// </summary>
        public async Task<List<SysPluginResponse>> QueryAllPluginsAsync()
        {
            var r = await QueryAllAsync<SysPluginResponse>();
            return r;
        }

        /// <summary>
        /// Filters plugins by their id field and reads one page.
        /// </summary>
        public async Task<List<SysPluginResponse>> QueryPluginAsync(string id)
        {
            return await QueryWithParameterAsync<SysPluginResponse>("id", id);
        }

        /// <summary>
        /// A fixed end date in yyyy-MM-dd form, used as ValidToLiteral when articles and
        /// translations are inserted and when translations are updated.
        /// </summary>
        public string ValidToDate
        {
            get
            {
                return new DateTime(2100, 1, 1).ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// An empty value type used as the result of DELETE helpers and as the row type when only
        /// the number of rows matters.
        /// </summary>
        [DataContract]
        public struct Unit
        {
            public static Unit Value => default;
        }

        /// <summary>
        /// Carries just the active column, so plugin lookups request only that field.
        /// </summary>
        [DataContract]
        private class PluginStatus
        {
            [DataMember(Name = "active")]
            public string Active { get; set; }
        }

        /// <summary>
        /// Registry row shape used to find the versioning endpoint by name and read its base URI.
        /// </summary>
        [DataContract]
        private class EndpointInfo
        {
            [DataMember(Name = "sys_id", EmitDefaultValue = false)]
            public string SysId { get; set; }

            [DataMember(Name = "name", EmitDefaultValue = false)]
            public string Name { get; set; }

            [DataMember(Name = "short_description", EmitDefaultValue = false)]
            public string ShortDescription { get; set; }

            [DataMember(Name = "base_uri", EmitDefaultValue = false)]
            public string BaseUri { get; set; }
        }

        /// <summary>
        /// Status reply of the versioning endpoint; a null field means the endpoint is in an
        /// invalid state.
        /// </summary>
        [DataContract]
        private class VersioningInfo
        {
            [DataMember(Name = "plugin_active")]
            public string PluginActive { get; set; }

            [DataMember(Name = "feature_enabled")]
            public string FeatureEnabled { get; set; }
        }

        /// <summary>
        /// Envelope body of the stats call; CountKnowledgeArticlesAsync reads Stats.Count from it.
        /// </summary>
        [DataContract(Name = "stats_response_model")]
        public class StatsResponse
        {
            [DataMember(Name = "stats", EmitDefaultValue = false)]
            public Stats Stats { get; set; }
        }

        /// <summary>
        /// Holds the count returned by the stats endpoint.
        /// </summary>
        [DataContract(Name = "stats_model")]
        public class Stats
        {
            [DataMember(Name = "count", EmitDefaultValue = false)]
            public int Count { get; set; }
        }
    }
}
