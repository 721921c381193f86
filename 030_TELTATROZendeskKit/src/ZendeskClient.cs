/*
 * Wraps the Zendesk Help Center REST API in typed async calls for articles, sections, categories,
 * translations, labels, attachments, user segments and permission groups. A caller first runs one
 * of the Initialize methods, which obtains or accepts an access token and then loads the account's
 * locales; several listing methods read those locales later. Most write and single-item calls run
 * inside RetryAsync, which retries transient failures with jittered exponential back-off or a
 * server-requested wait, and can temporarily move the base URL when Zendesk answers with a
 * redirect body. List calls go through GetAllPaginatedDataAsync, which follows next-page links and
 * retries each page on its own. The Locale and Publish properties shape request paths and the
 * draft flag on every later call that reads them.
 */
namespace TELTATRO.ZendeskKit
{
    using TELTATRO.AppKit;
    using TELTATRO.CoreKit;
    using TELTATRO.XmlKit;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net.Http;
    using System.Threading.Tasks;

    public partial class ZendeskClient : WebRequestRoot
    {
        /// <summary>
        /// Sent as the client id in the refresh-token grant in InitializeAsync; the
        /// client-credentials grant takes its id from the caller instead.
        /// </summary>
        public const string ClientId = "YOUR_ZENDESK_CLIENT_ID";
        public const string RedirectUri = "https://www.zenretra.example/zendesk/auth/callback/";
        /// <summary>
        /// 172800 seconds is 48 hours; both token grants ask for this access-token lifetime.
        /// </summary>
        public const int AccessTokenTTLSecs = 172800;
        /// <summary>
        /// 7776000 seconds is 90 days; only the refresh-token grant sends this value.
        /// </summary>
        public const int RefreshTokenTTLSecs = 7776000;
        /// <summary>
        /// Space-separated scope list, sent only with the client-credentials grant.
        /// </summary>
        public const string OAuthScope = "read hc:write";

        /// <summary>
        /// Raised just before each back-off pause in RetryAsync, so a listener can show that the
        /// client is waiting rather than stuck.
        /// </summary>
        public event WaitTimeRequired WaitRequired;

        /// <summary>
        /// Filled by InitializeAsync and never empty after it succeeds; GetSectionsAsync() and
        /// GetCategoriesForAllLocalesAsync loop over it and throw NullReferenceException if
        /// initialization has not run.
        /// </summary>
        public string[] Locales { get; private set; }

        /// <summary>
        /// Set by InitializeAsync from the server's current locale; InitializeAsync throws instead
        /// of leaving it null.
        /// </summary>
        public Locale TicketingCurrentLocale { get; private set; }

        /// <summary>
        /// Reads the wait the server asked for from the last response's "Retry-After" header.
        /// Values outside 0 to 120 seconds, missing or non-numeric headers give null, so the caller
        /// falls back to its own back-off instead of stalling for an unbounded time.
        /// </summary>
        public int? RetryAfterResponseHeader
        {
            get
            {
                // Only the first header value is read; a value such as "3" gives 3, and "-1",
                // "121" or "soon" give null.
                if (ResponseHeaders.TryGetValue("Retry-After", out var vals) && vals.Length > 0 && int.TryParse(vals[0], out int seconds))
                {
                    if (seconds >= 0 && seconds <= 120)
                        return seconds;
                }

                return null;
            }
        }

        /// <summary>
        /// When true, section moves, position changes and article translation updates send Draft =
        /// false; when false they send Draft = true.
        /// </summary>
        public bool Publish { get; set; }

        /// <summary>
        /// Checked before every attempt in RetryAsync, so an abort stops the retry loop instead of
        /// waiting out all remaining attempts.
        /// </summary>
        public ExecContext ExecContext { get; set; }

        /// <summary>
        /// Defaults to the thread's culture at construction; its Name lowercased (for example
        /// "en-US" becomes "en-us") builds locale segments in paths such as categories, sections
        /// and article lists.
        /// </summary>
        public CultureInfo Locale { get; set; } = CultureInfo.CurrentCulture;

        /// <summary>
        /// Shared by all instances and copied into each client's CustomRequestHeaders by the
        /// constructor, so every request from any instance carries these three headers.
        /// </summary>
        private static readonly Dictionary<string, string> MarketplaceHeaders = new()
        {
            { "X-Zendesk-Marketplace-Name", "TorbeTra Connect" },
            { "X-Zendesk-Marketplace-Organization-Id", "YOUR_MARKETPLACE_ORGANIZATION_ID" },
            { "X-Zendesk-Marketplace-App-Id", "YOUR_MARKETPLACE_APP_ID" },
        };

        /// <summary>
        /// Sets JSON as the body codec for all requests and adds the marketplace headers; neither
        /// step needs a token, which arrives later through an Initialize method.
        /// </summary>
        public ZendeskClient()
        {
            Encoder = Codecs.Json;
            foreach (var kv in MarketplaceHeaders)
                CustomRequestHeaders[kv.Key] = kv.Value;
        }

        /// <summary>
        /// Exchanges a stored refresh token for a new access and refresh token pair, hands both to
        /// the caller for storage, then finishes initialization with the new access token.
        /// </summary>
        internal async Task InitializeAsync(string refreshToken, Action<string, string> saveTokensAction)
        {
            var t = this["/oauth/tokens"][Requests.POST];

            TokenRequest v = new()
            {
                ClientId = ZendeskClient.ClientId,
                RefreshToken = refreshToken,
                GrantType = "refresh_token",
                ExpiresIn = AccessTokenTTLSecs,
                RefreshTokenExpiresIn = RefreshTokenTTLSecs,
            };

            // Runs once, outside RetryAsync, so any HTTP failure here reaches the caller as the
            // raw exception without a ZendeskTokenException wrapper.
            var token = await t.InvokeAsync<TokenResponse, TokenRequest>(v);

            // The refresh token is passed first and the access token second; the callback runs
            // before locales load, so tokens are saved even if InitializeAsync then throws
            // ZendeskNoLocalesException.
            saveTokensAction?.Invoke(token.RefreshToken, token.AccessToken);

            // Calls the access-token overload, which sets Token and loads locales.
            await InitializeAsync(token.AccessToken);
        }

        /// <summary>
        /// Requests an access token with a client id and secret instead of a refresh token; no
        /// refresh token is saved on this path.
        /// </summary>
        internal async Task InitializeWithClientCredentialsAsync(string clientId, string clientSecret)
        {
            var t = this["/oauth/tokens"][Requests.POST];

            TokenRequest v = new()
            {
                ClientId = clientId,
                ClientSecret = clientSecret,
                GrantType = "client_credentials",
                Scope = OAuthScope,
                ExpiresIn = AccessTokenTTLSecs,       // 48h, in seconds
            };

            TokenResponse response;
            try
            {
                // Runs once, outside RetryAsync; only HttpWebException is turned into a readable
                // message, other exceptions pass through unchanged.
                response = await t.InvokeAsync<TokenResponse, TokenRequest>(v);
            }
            catch (HttpWebException ex)
            {
                // Zendesk returns a structured OAuth error body for 401/400, so
                // read it and surface a friendly message instead of a raw status.
                throw new ZendeskTokenException(await GetTokenErrorAsync(ex));
            }

            await InitializeAsync(response.AccessToken);
        }

        /// <summary>
        /// Picks the most useful text for a failed token request: the body's error description,
        /// else the error code, else the exception's own message.
        /// </summary>
        private static async Task<string> GetTokenErrorAsync(HttpWebException ex)
        {
            try
            {
                var content = await ex.ResponseMessage.Content.ReadAsByteArrayAsync();
                var err = Codecs.Json.Decode<TokenErrorResponse>(content);
                // err is null-checked because decoding an empty or unexpected body may yield no
                // object.
                if (!string.IsNullOrEmpty(err?.ErrorDescription))
                    return err.ErrorDescription;
                if (!string.IsNullOrEmpty(err?.Error))
                    return err.Error;
            }
            catch
            {
                // Fall back to the HTTP-level message below.
            }
            // Reached when the body has neither field or when reading or decoding it throws.
            return ex.Message;
        }

        /// <summary>
        /// Token is set first because the two locale calls that follow are authenticated requests;
        /// swapping the order would send them without the new token.
        /// </summary>
        internal async Task InitializeAsync(string accessToken)
        {
            Token = accessToken;
            var locales = await GetLocalesAsync();
            // A null envelope, a null list or an empty list all count as having no locales, so
            // later code can rely on Locales holding at least one entry.
            if (locales?.Locales == null || locales.Locales.Count == 0)
                throw new ZendeskNoLocalesException();
            Locales = locales.Locales.ToArray();

            // The current locale is fetched only after the locale list succeeds; a missing value
            // fails initialization the same way an empty list does.
            LocaleEnvelope locale = await GetLocaleAsync();
            if (locale?.Locale == null)
                throw new ZendeskNoLocalesException();
            TicketingCurrentLocale = locale.Locale;
        }

        /// <summary>
        /// Listeners are optional; with none attached this does nothing.
        /// </summary>
        private void OnWaitRequired() => WaitRequired?.Invoke();

        /// <summary>
        /// Runs t until it completes, retrying network failures and most HTTP errors for up to ten
        /// retries (eleven attempts in all), and restores the base URL if a redirect changed it.
        /// Exceptions of any other type, including the one raised by ExecContext when aborted,
        /// leave at once.
        /// </summary>
        protected async Task RetryAsync(Func<Task> t)
        {
            // Used only for jitter, so clients backing off at the same moment spread out their
            // next attempts.
            var random = new Random();

            // Holds the base URL from before the first redirect; stays null when no redirect
            // happened, which tells the finally block to leave Root as it is.
            IUrl restoreRoot = null;

            try
            {
                // Counts retries left; a redirect and an ordinary failure each use one, and a
                // failure seen when it is already zero is rethrown.
                var retry = 10;
                // Base back-off in milliseconds; it doubles after each pause that has no
                // Retry-After header and is capped at 5000.
                var delayMs = 500;
                while (true)
                {
                    // A successful call returns at once; every catch below either rethrows or
                    // falls through to the shared back-off after the try block.
                    try
                    {
                        // Stop spinning forever once the caller (the progress
                        // dialog) has aborted the upload.
                        ExecContext?.ThrowOnAborted();

                        // t runs again on every attempt, so it must be safe to repeat; callers
                        // build the request inside t and compute only the path outside it.
                        await t();
                        return;
                    }
                    catch (HttpRequestException)
                    {
                        // Connection-level failures such as timeouts and dropped connections carry
                        // no response, so they go straight to the back-off below.
                        if (retry == 0)
                            throw;

                        // Transient network failures (SSL/timeouts/connection
                        // drops) mid-upload get the same retry-with-backoff as
                        // 429/5xx, instead of aborting the whole publish.
                    }
                    catch (HttpWebException ex)
                    {
                        // Checked before the redirect handling, so a redirect arriving on the last
                        // attempt is rethrown rather than followed.
                        if (retry == 0)
                            throw;

                        // Zendesk signals this redirect through the reason phrase and body, not
                        // through the status code, so both are checked before status handling.
                        var response = ex.ResponseMessage;
                        // 301 is considered custom from zendesk
                        if (response.ReasonPhrase.Contains("CUSTOM"))
                        {
                            var content = await response.Content.ReadAsStringAsync();

                            // https://support.zendesk.com/hc/en-us/community/posts/218285827/comments/217404847
                            // Zendesk responds with body text Redirecting to <URL> if
                            // using ssl/429 redirect is found.
                            // Parse the url, and use the new url as the base url
                            if (content.StartsWith("Redirecting"))
                            {
                                var parts = content.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                                if (parts.Length >= 3)
                                {
                                    // Only the first redirect records the root, so after several
                                    // redirects the finally block still restores the root in place
                                    // before the call.
                                    if (restoreRoot == null)
                                        restoreRoot = Root;
                                    var redirect = new Url(parts[2], UrlParseOptions.Default, UriKind.RelativeOrAbsolute);
                                    // Only the host of the redirect target is kept and https is
                                    // forced, so the endpoint path relative to Root stays the same
                                    // on the next attempt.
                                    Root = new Url("https://" + redirect.Host, UrlParseOptions.Default, UriKind.RelativeOrAbsolute);
                                    // The redirect is followed at once with no pause and without
                                    // raising WaitRequired, but it still uses one retry, so
                                    // redirects cannot loop forever.
                                    retry--;
                                    continue;
                                }
                            }
                        }
                        // These four statuses are not retried; retrying would not change an
                        // unauthorized, missing, malformed or forbidden request. Other statuses,
                        // such as 429 or 5xx, go on to the back-off.
                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized ||
                            response.StatusCode == System.Net.HttpStatusCode.NotFound ||
                            response.StatusCode == System.Net.HttpStatusCode.BadRequest ||
                            response.StatusCode == System.Net.HttpStatusCode.Forbidden)
                            throw;
                    }

                    // Reached after a network failure or a retryable HTTP status; the redirect
                    // path continued earlier and skipped this.
                    retry--;

                    OnWaitRequired();

                    // The header comes from ResponseHeaders as it stands after the failed attempt;
                    // when it gives a value the fixed wait replaces the random back-off and
                    // delayMs does not grow.
                    var wait = RetryAfterResponseHeader;
                    if (wait != null)
                    {
                        await Task.Delay(((int)wait) * 1000);
                    }
                    else
                    {
                        // Pauses fall in [delayMs, 2*delayMs): about 500–999 ms, then 1000–1999,
                        // 2000–3999, 4000–7999, then 5000–9999 ms for every later pause once the
                        // 8000 is capped to 5000.
                        await Task.Delay(delayMs + random.Next(delayMs));
                        delayMs = delayMs * 2;
                        if(delayMs > 5000)
                            delayMs = 5000;
                    }
                }
            }
            finally
            {
                // Runs on success, rethrow and abort alike, so a temporary redirect never outlives
                // this call.
                if (restoreRoot != null)
                    Root = restoreRoot;
            }
        }

        /// <summary>
        /// Adapts the void retry loop to calls that return a value: the closure stores each
        /// attempt's result, and the value from the successful attempt is returned.
        /// </summary>
        protected async Task<T> RetryAsync<T>(Func<Task<T>> f)
        {
            T ret = default;

            await RetryAsync(async () =>
            {
                ret = await f();
            });

            return ret;
        }

        /// <summary>
        /// Fetches one attachment's metadata by id, retried through RetryAsync.
        /// </summary>
        [Endpoint("/api/v2/attachments/{id}.json")]
        public async Task<UploadResult> GetUploadAsync(ulong id)
        {
            // The path is computed once outside the retry closure, and every attempt reuses the
            // same string.
            var ep = GetEndpoint(id);
            return await RetryAsync(async () =>
            {
                var t = this[ep][Requests.GET];
                return await t.InvokeAsync<UploadResult>();
            });
        }

        /// <summary>
        /// Creates an empty draft article in section s with the given title, visibility segment and
        /// permission group, ready for translations and content to be added later.
        /// </summary>
        public async Task<Article> CreateArticlePlaceholderAsync(Section s, ulong? usid, ulong pgid, string title, string locale)
        {
            // The locale comes from the argument, else the section's own locale name, else the
            // client's Locale, with the last two lowercased; an explicit argument is used exactly
            // as given.
            var l = locale ?? s.Locale?.Name?.ToLower() ?? Locale?.Name?.ToLower();
            // Draft is always true here regardless of Publish; publishing happens later through
            // translation updates.
            Article a = new()
            {
                Title = title,
                Locale = CultureInfoCache.Shared.GetCultureInfo(l),
                Draft = true,
                UserSegmentId = usid,
                PermissionGroupId = pgid
            };

            var ae = new ArticleEnvelope() { Article = a };

            // The same locale string builds the path and the article's Locale, so both agree.
            return await AddArticleAsync(s.Id, l, ae);
        }

        /// <summary>
        /// Posts an article envelope into a section under a locale path and returns the created
        /// article, including the id the server assigns.
        /// </summary>
        [Endpoint("/api/v2/help_center/{locale}/sections/{id}/articles.json")]
        protected async Task<Article> AddArticleAsync(ulong? id, string locale, ArticleEnvelope ae)
        {
            var ep = GetEndpoint(id, locale, ae);
            return await RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];

                var v = await t.InvokeAsync<ArticleEnvelope, ArticleEnvelope>(ae);
                return v.Article;
            });
        }

        /// <summary>
        /// Moves an article to another section and, through Publish, sets its draft state in the
        /// same request.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{id}.json")]
        public async Task UpdateArticleSectionAsync(ulong id, ulong sid)
        {
            var ep = GetEndpoint(id, sid);
            await RetryAsync(async () =>
            {
               var t = this[ep][Requests.PUT];
               // Only Id, SectionId and Draft are set here; the request body is built fresh on
               // each attempt.
               var a = new Article() { Id = id, SectionId = sid, Draft = !Publish };

               var ae = new ArticleEnvelope() { Article = a };
               await t.InvokeAsync<ArticleEnvelope>(ae);
            });
        }

        /// <summary>
        /// Changes an article's position within its section, carrying the draft state from Publish
        /// as well.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{id}.json")]
        public async Task UpdateArticlePositionAsync(ulong id, int position)
        {
            var ep = GetEndpoint(id, position);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.PUT];

                var a = new Article() { Id = id, Position = position, Draft = !Publish };

                var ae = new ArticleEnvelope() { Article = a };

                await t.InvokeAsync<ArticleEnvelope>(ae);
            });
        }

        /// <summary>
        /// Sets section, user segment, permission group and position in one request; unlike the
        /// two-argument overload this one does not set Draft from Publish.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{id}.json")]
        public async Task UpdateArticlePositionAsync(ulong id, ulong sid, ulong? usid, ulong? pgid, int pos)
        {
            var ep = GetEndpoint(id, sid, usid, pgid, pos);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.PUT];

                var a = new Article() { Id = id, SectionId = sid, UserSegmentId = usid, PermissionGroupId = pgid, Position = pos };

                var ae = new ArticleEnvelope() { Article = a };

                await t.InvokeAsync<ArticleEnvelope>(ae);
            });
        }

        /// <summary>
        /// Moves an article and updates its visibility settings; Draft and Position are not set
        /// here.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{id}.json")]
        public async Task UpdateArticleAsync(ulong id, ulong sid, ulong? usid, ulong? pgid)
        {
            var ep = GetEndpoint(id, sid, usid, pgid);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.PUT];

                var a = new Article() { Id = id, SectionId = sid, UserSegmentId = usid, PermissionGroupId = pgid };

                var ae = new ArticleEnvelope() { Article = a };

                await t.InvokeAsync<ArticleEnvelope>(ae);
            });

        }

        /// <summary>
        /// Deletes an article. A 404, such as when an earlier attempt already deleted it, is
        /// rethrown by RetryAsync rather than treated as success.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{id}.json")]
        public async Task DeleteArticleAsync(ulong id)
        {
            var ep = GetEndpoint(id);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.DELETE];

                await t.InvokeAsync();
            });
        }

        /// <summary>
        /// Fetches one article with a single request and no retry; a null envelope gives null
        /// rather than throwing.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{id}.json")]
        public async Task<Article> GetArticleAsync(ulong id)
        {
            var ep = GetEndpoint(id);
            var t = this[ep][Requests.GET];

            return (await t.InvokeAsync<ArticleEnvelope>())?.Article;
        }

        /// <summary>
        /// Any exception, including not found, a network failure or a bad token, is swallowed and
        /// gives null, so callers cannot tell a missing article from a failed request.
        /// </summary>
        public async Task<Article> TryGetArticleAsync(ulong id)
        {
            try
            {
                return await GetArticleAsync(id);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// A start time of 0 asks the incremental export for every article from the beginning.
        /// </summary>
        public async Task<List<Article>> GetArticlesAsync() => await GetArticlesAsync(0);

        /// <summary>
        /// Lists articles through the incremental endpoint starting at the given time, following
        /// pages until one comes back empty or has no next page.
        /// </summary>
        [Endpoint("/api/v2/help_center/incremental/articles.json?start_time={ts}")]
        protected async Task<List<Article>> GetArticlesAsync(ulong ts)
        {
            var ep = GetEndpoint(ts);
            return await GetAllPaginatedDataAsync<Article, ArticlesEnvelope>(ep);
        }

        /// <summary>
        /// Lists the section's articles in the client's Locale; CultureInfo.ToString returns its
        /// name, so "en-US" becomes "en-us" in the path.
        /// </summary>
        public async Task<List<Article>> GetArticlesAsync(Section a) => await GetArticlesAsync(Locale.ToString().ToLower(), a.Id);

        // Searches help-center articles in one locale (Help Center search API).
        // Pre-filtered by Zendesk to articles that contain the query text.
        public async Task<List<Article>> SearchArticlesAsync(string locale, string query)
        {
            // Both values are percent-escaped, so spaces, ampersands or other reserved characters
            // in the query cannot break the URL.
            var ep = $"/api/v2/help_center/articles/search?locale={Uri.EscapeDataString(locale)}&query={Uri.EscapeDataString(query)}";
            return await GetAllPaginatedDataAsync<Article, ArticlesSearchEnvelope>(ep);
        }

        [Endpoint("/api/v2/help_center/{locale}/sections/{id}/articles.json")]
        protected async Task<List<Article>> GetArticlesAsync(string locale, ulong? id)
        {
            var ep = GetEndpoint(locale, id);
            return await GetAllPaginatedDataAsync<Article, ArticlesEnvelope>(ep);
        }

        /// <summary>
        /// Uploads the item as a Help Center attachment; inline chooses between an attachment shown
        /// inside article content and one listed with the article.
        /// </summary>
        public Task<Attachment> AddAttachmentAsync(IUrl item, bool inline)
        {
            var ep = "/api/v2/help_center/articles/attachments.json";
            // bool.ToString gives "True" or "False", so lowercasing yields the "true"/"false" the
            // API reads.
            Dictionary<string, string> parameters = new()
            { { "inline", inline.ToString().ToLower() } };

            return RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];

                var v = await t.InvokeAsync<AttachmentEnvelope>(item, parameters);
                return v.Attachment;
            });
        }

        /// <summary>
        /// Lists an article's attachments in the client's Locale by lowercasing its name into the
        /// path.
        /// </summary>
        public Task<List<Attachment>> GetAttachmentsAsync(ulong id) =>
            GetAttachmentsAsync(Locale.ToString().ToLower(), id);

        public Task<List<Attachment>> GetAttachmentsAsync(string locale, ulong article_id)
        {
            var ep = $"/api/v2/help_center/{locale}/articles/{article_id}/attachments.json";
            return GetAllPaginatedDataAsync<Attachment, AttachmentsEnvelope>(ep);
        }

        public Task<List<Attachment>> GetBlockAttachmentsAsync(string locale, ulong article_id)
        {
            var ep = $"/api/v2/help_center/{locale}/articles/{article_id}/attachments/block.json";
            return GetAllPaginatedDataAsync<Attachment, AttachmentsEnvelope>(ep);
        }

        /// <summary>
        /// Adds a single label to an article in a given locale and returns the label as the server
        /// stored it.
        /// </summary>
        public Task<Label> AddLabelAsync(ulong articleId, string locale, string label)
        {
            var ep = $"/api/v2/help_center/{locale}/articles/{articleId}/labels";
            return RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];
                var le = new LabelEnvelope { Label = new Label { Name = label } };
                return (await t.InvokeAsync<LabelEnvelope, LabelEnvelope>(le)).Label;
            });
        }

        [Endpoint("/api/v2/help_center/{locale}/articles/{id}/labels.json")]
        public async Task<List<Label>> GetLabelsAsync(string locale, ulong id)
        {
            var ep = GetEndpoint(locale, id);
            return await GetAllPaginatedDataAsync<Label, LabelsEnvelope>(ep);
        }

        /// <summary>
        /// Links already uploaded attachments to an article in one request; atids is sent exactly
        /// as given.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{id}/bulk_attachments.json")]
        public async Task BulkAssociationAsync(ulong id, List<ulong> atids)
        {
            var ep = GetEndpoint(id, atids);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];

                var a = new BulkAttachments { AttachmentIds = atids };

                await t.InvokeAsync<BulkAttachments>(a);
            });
        }

        /// <summary>
        /// Fetches one section by id; the single-section reply is read from the Section property of
        /// the same envelope type used for lists.
        /// </summary>
        public Task<Section> GetSectionAsync(ulong id)
        {
            var ep = $"/api/v2/help_center/sections/{id}.json";
            return RetryAsync(async () =>
            {
                var t = this[ep][Requests.GET];
                var se = await t.InvokeAsync<SectionsEnvelope>();
                return se.Section;
            });
        }

        /// <summary>
        /// Gathers the sections of every locale in Locales, one paginated listing per locale, in
        /// Locales order.
        /// </summary>
        public async Task<List<Section>> GetSectionsAsync()
        {
            var ret = new List<Section>();

            // Locales are read one after another, not in parallel, which keeps request bursts
            // small under rate limits.
            foreach (var locale in Locales)
                ret.AddRange(await GetSectionsAsync(locale));

            return ret;
        }

        public async Task<List<Section>> GetSectionsAsync(string locale) =>
            await GetAllPaginatedDataAsync<Section, SectionsEnvelope>("/api/v2/help_center/" + locale + "/sections.json");


        /// <summary>
        /// Lists a category's sections in the client's Locale; Locale must not be null here, since
        /// its Name is read directly.
        /// </summary>
        public async Task<List<Section>> GetSectionsAsync(ulong? id) => await GetSectionsAsync(Locale.Name.ToLower(), id);

        [Endpoint("/api/v2/help_center/{locale}/categories/{id}/sections.json")]
        public async Task<List<Section>> GetSectionsAsync(string locale, ulong? id)
        {
            var ep = GetEndpoint(locale, id);
            return await GetAllPaginatedDataAsync<Section, SectionsEnvelope>(ep);
        }

        /// <summary>
        /// Creates a section in a category; a position of -1 places it after the sections that
        /// already exist.
        /// </summary>
        [Endpoint("/api/v2/help_center/categories/{id}/sections.json")]
        public async Task<Section> AddSectionAsync(ulong id, string name, string description, int position = -1)
        {
            var ep = GetEndpoint(id, name, description, position);
            return await RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];

                // The count is taken inside the retry closure, so each attempt recomputes the
                // position from the category's current sections.
                var sections = await GetSectionsAsync(Locale?.Name?.ToLower(), id);
                // For example, with four existing sections and position -1 the new section gets
                // position 4; any other value is sent as given.
                var pos = position == -1 ? sections.Count : position;
                var se = new SectionsEnvelope() { Section = new Section() { Name = name, Description = description, Locale = Locale, Position = pos } };

                var ret = await t.InvokeAsync<SectionsEnvelope, SectionsEnvelope>(se);
                return ret.Section;
            });

        }

        /// <summary>
        /// Creates a section nested under section sid inside category id; when position is -1 it
        /// uses the count of all sections in the category, not only those under sid.
        /// </summary>
        [Endpoint("/api/v2/help_center/categories/{id}/sections.json")]
        public async Task<Section> AddSectionToSectionAsync(ulong id, ulong sid, string name, string description, int position = -1)
        {
            var ep = GetEndpoint(id, sid, name, description, position);
            // This method runs each request once without RetryAsync, so a failure in either the
            // listing or the POST reaches the caller directly.
            var t = this[ep][Requests.POST];

            var sections = await GetSectionsAsync(Locale?.Name?.ToLower(), id);
            var pos = position == -1 ? sections.Count : position;
            var se = new SectionsEnvelope() { Section = new Section() { Name = name, ParentSectionId = sid, Description = description, Locale = Locale, Position = pos } };

            var ret = await t.InvokeAsync<SectionsEnvelope, SectionsEnvelope>(se);
            return ret.Section;
        }

        /// <summary>
        /// Renames a section, replaces its description and optionally sets its parent, in one
        /// request that is not retried.
        /// </summary>
        [Endpoint("/api/v2/help_center/sections/{id}.json")]
        public async Task UpdateSectionAsync(ulong id, string name, string description, ulong? pid = null)
        {
            var ep = GetEndpoint(id, name, description, pid);
            var t = this[ep][Requests.PUT];

            var se = new SectionsEnvelope() { Section = new Section() { Id = id, ParentSectionId = pid, Name = name, Description = description } };

            await t.InvokeAsync<SectionsEnvelope, SectionsEnvelope>(se);
        }


        [Endpoint("/api/v2/help_center/sections/{id}.json")]
        public async Task DeleteSectionAsync(ulong id)
        {
            var ep = GetEndpoint(id);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.DELETE];

                await t.InvokeAsync();
            });
        }

        /// <summary>
        /// Adds a translation to a section; the CultureInfo goes into the request body as the
        /// translation's locale.
        /// </summary>
        public async Task<Translation> AddSectionTranslationAsync(Section section, string title, string description, CultureInfo locale)
        {
            return await AddSectionTranslationAsync(section.Id, title, description, locale);
        }

        [Endpoint("/api/v2/help_center/sections/{section_id}/translations.json")]
        public async Task<Translation> AddSectionTranslationAsync(ulong? section_id, string title, string description, CultureInfo locale)
        {
            var ep = GetEndpoint(section_id, title, description, locale);
            var v = await RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];
                var te = new TranslationEnvelope() { Translation = new Translation() {  Locale = locale, Title = title, Body = description } };

                return await t.InvokeAsync<TranslationEnvelope, TranslationEnvelope>(te);
            });
            return v.Translation;
        }

        public async Task<Translation> UpdateSectionTranslationAsync(Section section, string title, string description, CultureInfo locale)
        {
            // The update path needs the locale in the URL, so the CultureInfo is turned into its
            // lowercased name; the body then carries no locale.
            return await UpdateSectionTranslationAsync(section.Id, title, description, locale.Name.ToLower());
        }

        [Endpoint("/api/v2/help_center/sections/{section_id}/translations/{locale}.json")]
        public async Task<Translation> UpdateSectionTranslationAsync(ulong? section_id, string title, string description, string locale)
        {
            var ep = GetEndpoint(section_id, title, description, locale);
            var v = await RetryAsync(async () =>
            {
                var t = this[ep][Requests.PUT];
                var te = new TranslationEnvelope() { Translation = new Translation() { Title = title, Body = description } };

                return await t.InvokeAsync<TranslationEnvelope, TranslationEnvelope>(te);
            });

            // A null envelope gives null here, while the add variant reads Translation directly.
            return v?.Translation;
        }

        [Endpoint("/api/v2/help_center/sections/{section_id}/translations.json")]
        public async Task<List<Translation>> GetSectionTranslationsAsync(ulong? section_id)
        {
            var ep = GetEndpoint(section_id);
            return await GetAllPaginatedDataAsync<Translation, TranslationsEnvelope>(ep);
        }

        /// <summary>
        /// Gathers categories from every locale in Locales, one paginated listing each, appended in
        /// Locales order.
        /// </summary>
        public async Task<List<Category>> GetCategoriesForAllLocalesAsync()
        {
            List<Category> ret = new();

            foreach (var locale in Locales)
                ret.AddRange(await GetCategoriesAsync(locale));

            return ret;
        }

        public async Task<List<Category>> GetCategoriesAsync(string locale)
        {
            return await GetAllPaginatedDataAsync<Category, CategoriesEnvelope>("/api/v2/help_center/" + locale + "/categories.json");
        }

        public Task<Category> GetCategoryAsync(ulong id)
        {
            var ep = $"/api/v2/help_center/categories/{id}.json";
            return RetryAsync(async () =>
            {
                var t = this[ep][Requests.GET];
                var ce = await t.InvokeAsync<CategoryEnvelope>();
                return ce.Category;
            });
        }

        public Task<Category> AddCategoryAsync(string name, int position)
        {
            // With Locale null the path gets an empty locale segment; the description is always
            // sent as an empty string.
            var ep = "/api/v2/help_center/" + Locale?.Name?.ToLower() + "/categories.json";
            var data = new CategoryEnvelope() { Category = new Category { Name = name, Description = string.Empty, Position = position } };

            return RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];
                var ret = await t.InvokeAsync<CategoryEnvelope, CategoryEnvelope>(data);
                return ret.Category;
            });

        }

        /// <summary>
        /// Replaces a category's name and description; the returned envelope is not used.
        /// </summary>
        [Endpoint("api/v2/help_center/categories/{id}.json")]
        public async Task UpdateCategory(ulong id, string name, string description)
        {
            var ep = GetEndpoint(id, name, description);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.PUT];

                var data = new CategoryEnvelope() { Category = new Category { Id = id, Name = name, Description = description } };

                var ret = await t.InvokeAsync<CategoryEnvelope, CategoryEnvelope>(data);
            });

        }

        [Endpoint("api/v2/help_center/categories/{id}.json")]
        public async Task DeleteCategoryAsync(ulong id)
        {
            var ep = GetEndpoint(id);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.DELETE];

                await t.InvokeAsync();
            });

        }

        public async Task<Translation> AddCategoryTranslationAsync(Category category, string title, string description, CultureInfo locale)
        {
            return await AddCategoryTranslationAsync(category.Id, title, description, locale);
        }

        [Endpoint("/api/v2/help_center/categories/{category_id}/translations.json")]
        public async Task<Translation> AddCategoryTranslationAsync(ulong? category_id, string title, string description, CultureInfo locale)
        {
            var ep = GetEndpoint(category_id, title, description, locale);
            var v = await RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];
                var te = new TranslationEnvelope() { Translation = new Translation() { Locale = locale, Title = title, Body = description } };

                return await t.InvokeAsync<TranslationEnvelope, TranslationEnvelope>(te);
            });
            return v.Translation;
        }

        public async Task<Translation> UpdateCategoryTranslationAsync(Category cat, string title, string description, CultureInfo locale)
        {
            return await UpdateCategoryTranslationAsync(cat.Id, title, description, locale.Name.ToLower());
        }

        [Endpoint("/api/v2/help_center/categories/{category_id}/translations/{locale}.json")]
        public async Task<Translation> UpdateCategoryTranslationAsync(ulong? category_id, string title, string description, string locale)
        {
            var ep = GetEndpoint(category_id, title, description, locale);
            var v = await RetryAsync(async () =>
            {
                var t = this[ep][Requests.PUT];
                var te = new TranslationEnvelope() { Translation = new Translation() { Title = title, Body = description } };

                return await t.InvokeAsync<TranslationEnvelope, TranslationEnvelope>(te);
            });

            return v?.Translation;
        }

        [Endpoint("/api/v2/help_center/categories/{category_id}/translations.json")]
        public async Task<List<Translation>> GetCategoryTranslationsAsync(ulong? category_id)
        {
            var ep = GetEndpoint(category_id);
            return await GetAllPaginatedDataAsync<Translation, TranslationsEnvelope>(ep);
        }

        /// <summary>
        /// Creates an empty draft translation of an article in the given locale, to hold content
        /// that a later update fills in.
        /// </summary>
        [Endpoint("/api/v2/help_center/articles/{article_id}/translations.json")]
        public async Task<Translation> CreateTranslationPlaceholderAsync(ulong? article_id, string title, string locale)
        {
            var ep = GetEndpoint(article_id, title, locale);
            return await RetryAsync(async () =>
            {
                var t = this[ep][Requests.POST];
                // The locale string is turned into a CultureInfo through the shared cache, and
                // Draft is always true regardless of Publish.
                var te = new TranslationEnvelope() { Translation = new Translation() { Locale = CultureInfoCache.Shared.GetCultureInfo(locale), Title = title, Draft = true } };

                var v = await t.InvokeAsync<TranslationEnvelope, TranslationEnvelope>(te);
                return v.Translation;
            });
        }

        /// <summary>
        /// A null article gives a null id instead of throwing; locale must not be null, since its
        /// Name is read.
        /// </summary>
        public Task<Translation> UpdateArticleTranslationAsync(Article article, string title, string content, CultureInfo locale) =>
            UpdateArticleTranslationAsync(article?.Id, title, content, locale.Name.ToLower());

        [Endpoint("/api/v2/help_center/articles/{article_id}/translations/{locale}.json")]
        public Task<Translation> UpdateArticleTranslationAsync(ulong? article_id, string title, string content, string locale)
        {
            var ep = GetEndpoint(article_id, title, content, locale);

            return RetryAsync(async () =>
            {
                var t = this[ep][Requests.PUT];
                // Title and body are replaced together, and the draft state follows Publish, so
                // this is the call that publishes a translation.
                var te = new TranslationEnvelope() { Translation = new Translation() { Title = title, Body = content, Draft = !Publish } };

                var v = await t.InvokeAsync<TranslationEnvelope, TranslationEnvelope>(te);
                return v.Translation;
            });
        }

        [Endpoint("/api/v2/help_center/articles/{article_id}/translations.json")]
        public async Task<List<Translation>> GetArticleTranslationsAsync(ulong? article_id)
        {
            var ep = GetEndpoint(article_id);
            return await GetAllPaginatedDataAsync<Translation, TranslationsEnvelope>(ep);
        }

        [Endpoint("/api/v2/help_center/translations/{id}.json")]
        public async Task DeleteTranslationAsync(ulong? id)
        {
            var ep = GetEndpoint(id);
            await RetryAsync(async () =>
            {
                var t = this[ep][Requests.DELETE];

                await t.InvokeAsync();
            });

        }

        [Endpoint("/api/v2/help_center/user_segments/{id}.json")]
        public async Task<UserSegment> GetUserSegmentAsync(ulong id)
        {
            var ep = GetEndpoint(id);
            return await RetryAsync(async () =>
            {
                var t = this[ep][Requests.GET];

                var uses = await t.InvokeAsync<UserSegmentEnvelope>();
                return uses.UserSegment;
            });
        }

        /// <summary>
        /// Lists every user segment; each page is retried by the paginated helper, and the outer
        /// retry restarts the whole listing with a fresh list if it still fails.
        /// </summary>
        [Endpoint("/api/v2/help_center/user_segments.json")]
        public async Task<List<UserSegment>> GetUserSegmentsAsync()
        {
            var ep = GetEndpoint();
            return await RetryAsync(async () =>
            {
                return await GetAllPaginatedDataAsync<UserSegment, UserSegmentEnvelope>(ep);
            });
        }

        /// <summary>
        /// Fetches all permission groups in one GET, reading only the first page of any paginated
        /// reply.
        /// </summary>
        [Endpoint("/api/v2/guide/permission_groups.json")]
        public async Task<List<PermissionGroup>> GetPermssionGroupsAsync()
        {
            var ep = GetEndpoint();
            return await RetryAsync(async () =>
            {
                var t = this[ep][Requests.GET];

                var perms = await t.InvokeAsync<PermssionGroupsEnvelope>();
                return perms.PermissionGroups;
            });
        }


        /// <summary>
        /// Fetches one permission group, reading the single-item property of the same envelope type
        /// used for the list.
        /// </summary>
        public Task<PermissionGroup> GetPermissionGroupAsync(ulong id)
        {
            var ep = $"/api/v2/guide/permission_groups/{id}.json";
            return RetryAsync(async () =>
            {
                var t = this[ep][Requests.GET];

                var perms = await t.InvokeAsync<PermssionGroupsEnvelope>();
                return perms.PermissionGroup;
            });
        }

        /// <summary>
        /// Fetches the user that the current token belongs to, with no retry.
        /// </summary>
        [Endpoint("/api/v2/users/me.json")]
        public async Task<UsersEnvelope> GetUserAsync()
        {
            var ep = GetEndpoint();

            var t = this[ep][Requests.GET];

            // ConfigureAwait(false) lets the continuation run on any thread instead of the
            // caller's synchronization context.
            return await t.InvokeAsync<UsersEnvelope>().ConfigureAwait(false);
        }

        /// <summary>
        /// Collects every item of a paginated listing by requesting baseEp and then each next-page
        /// link in turn. V is the envelope type; items are gathered only when it derives from
        /// PageListBase&lt;T&gt;.
        /// </summary>
        public async Task<List<T>> GetAllPaginatedDataAsync<T, V>(string baseEp)
        {
            List<T> all = new();

            // ep is shared with the local function, which moves it to the next page after each
            // successful page; an empty value ends the loop.
            var ep = baseEp;

            // Loads one page and moves ep forward; it is a local function so RetryAsync can repeat
            // exactly this page on failure without refetching earlier ones.
            async Task PageAsync()
            {
                var d = await this[ep][Requests.GET].InvokeAsync<V>();

                // An envelope of any other type stops paging after one request and adds nothing.
                if (d is PageListBase<T> page)
                {
                    if (page.Data != null)
                        all.AddRange(page.Data);
                    // A page with no items stops paging even if it carries a next-page link; a
                    // missing link also stops it, because the loop treats null and empty alike.
                    ep = page.Data?.Count > 0 ? page.NextPage : string.Empty;
                }
                else
                {
                    ep = string.Empty;
                }
            }

            // An empty baseEp ends the loop before any request, returning an empty list.
            while(!string.IsNullOrEmpty(ep))
            {
                // Each page gets its own retry budget, so a failure on page five repeats only page
                // five.
                await RetryAsync(PageAsync);
            }

            return all;
        }
    }
}
