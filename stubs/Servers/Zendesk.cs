// Stands in for a Zendesk account's Help Center (https://<subdomain>.zendesk.com) as
// 030_TELTATROZendeskKit calls it: OAuth (the authorization page that signs a user in and sends a
// code to the redirect address, /oauth/tokens for the authorization-code grant with its PKCE check,
// the refresh and the client-credentials grants), and the Help Center API: locales, categories,
// sections, articles, translations, labels, article attachments, permission groups and user
// segments. Everything is held in memory.
//
// Start (HTTPS with the fixed certificate localhost.pfx, as the ServiceNow stand-in):
//   dotnet run --project stubs/Servers -- zendesk --urls https://127.0.0.1:8444 [options]
// Clients reach it as https://localhost:8444 (the host the user enters is localhost:8444).
// Options (each may be repeated; without it, ZENDESK_<NAME> holds the values separated by ';'):
//   --user email:password        an agent who may sign in (default admin:password)
//   --client id[:secret]         an OAuth client (default YOUR_CLIENT_ID and YOUR_ZENDESK_CLIENT_ID,
//                                the two ids the part sends, taken as one app: a refresh token is
//                                not tied to the client it was issued to; secret for the
//                                client-credentials grant, default stand-in-secret)
//   --locale xx-yy               a Help Center locale, the first the default and the account's
//                                current locale (default en-us)
//   --category Name              a category seeded with one section "General" (default
//                                "Knowledge Base")
//   --page-size n                items per page of a listing (default 30); next_page links the rest
//   --throttle-every n           every n-th API request is answered 429 with Retry-After: 1
//                                (default 0: never)
//   --code-lifetime seconds      life of an authorization code (default 600; 0 refuses every code
//                                as expired)
// Ids are numbers counted from 360000000001 in the order things are made.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Stubs.Servers
{
    /// <summary>
    /// Imitates Zendesk's OAuth sign-in and token endpoints and a Help Center API over static
    /// in-memory lists, so all state lives as long as the process and is shared by every request.
    /// Map must run first: it seeds users, clients, locales and sample rows from the options, then
    /// registers the routes. SignInAsync stores an authorization code, and TokenAsync removes that
    /// code when redeeming it; the access tokens TokenAsync issues are what Api checks before it
    /// runs each Help Center handler under the single Gate lock. Categories, sections and articles
    /// keep their titles in separate translation rows, which Localized reads to build per-locale
    /// listings and Page slices into pages.
    /// </summary>
    public static class Zendesk
    {
        static readonly object Gate = new object();
        static readonly Dictionary<string, string> Users = new Dictionary<string, string>();
        static readonly Dictionary<string, string> Clients = new Dictionary<string, string>();
        static readonly Dictionary<string, (string User, string Challenge, string Redirect, DateTime Expires)> Codes = new Dictionary<string, (string, string, string, DateTime)>();
        static readonly Dictionary<string, string> AccessTokens = new Dictionary<string, string>();
        static readonly Dictionary<string, string> RefreshTokens = new Dictionary<string, string>();
        static readonly Dictionary<string, List<JsonObject>> Data = new[] { "categories", "sections", "articles", "translations", "labels", "label_links", "attachments", "permission_groups", "user_segments" }
            .ToDictionary(k => k, k => new List<JsonObject>());
        static readonly Dictionary<long, byte[]> Files = new Dictionary<long, byte[]>();
        static List<string> _locales;
        static int _pageSize, _throttleEvery, _requests;
        static TimeSpan _codeLifetime;
        static long _nextId = 360000000001;

        public static void Map(WebApplication app)
        {
            Seed();

            app.MapGet("/oauth/authorizations/new", (HttpContext c) => SignInPage(c, null));
            app.MapPost("/oauth/authorizations/new", (Delegate)SignInAsync);
            app.MapPost("/oauth/tokens", (Delegate)TokenAsync);

            const string hc = "/api/v2/help_center";
            Get("/api/v2/help_center/locales.json", (c, v) => Json(new JsonObject { ["locales"] = new JsonArray(_locales.Select(l => (JsonNode)l).ToArray()), ["default_locale"] = _locales[0] }));
            Get("/api/v2/locales/current.json", (c, v) => Json(new JsonObject { ["locale"] = CurrentLocale() }));

            Get(hc + "/{locale}/categories.json", (c, v) => Page(c, "categories", Localized(Data["categories"], "Category", v["locale"])));
            Get(hc + "/categories/{id}.json", (c, v) => One("category", Find("categories", v["id"])));
            Post(hc + "/{locale}/categories.json", (c, v, body) => Create(c, "Category", v["locale"], (JsonObject)body["category"], null));
            Delete(hc + "/categories/{id}.json", (c, v) => Remove("Category", Find("categories", v["id"])));

            Get(hc + "/{locale}/sections.json", (c, v) => Page(c, "sections", Localized(Data["sections"], "Section", v["locale"])));
            Get(hc + "/{locale}/categories/{id}/sections.json", (c, v) => Page(c, "sections", Localized(Data["sections"].Where(s => Id(s["category_id"]) == Id(v["id"])), "Section", v["locale"])));
            Get(hc + "/sections/{id}.json", (c, v) => One("section", Find("sections", v["id"])));
            Post(hc + "/categories/{id}/sections.json", (c, v, body) => Create(c, "Section", null, (JsonObject)body["section"], Find("categories", v["id"])));
            Put(hc + "/sections/{id}.json", (c, v, body) => Update("section", Find("sections", v["id"]), (JsonObject)body["section"]));
            Delete(hc + "/sections/{id}.json", (c, v) => Remove("Section", Find("sections", v["id"])));

            // The start_time parameter is ignored, and every article is listed through the
            // ordinary pager. Zendesk's incremental article export requires start_time and returns
            // only the articles changed since then.
            Get(hc + "/incremental/articles.json", (c, v) => Page(c, "articles", Data["articles"]));
            Get(hc + "/{locale}/sections/{id}/articles.json", (c, v) => Page(c, "articles", Localized(Data["articles"].Where(a => Id(a["section_id"]) == Id(v["id"])), "Article", v["locale"])));
            Post(hc + "/{locale}/sections/{id}/articles.json", (c, v, body) => Create(c, "Article", v["locale"], (JsonObject)body["article"], Find("sections", v["id"])));
            Put(hc + "/articles/{id}.json", (c, v, body) => Update("article", Find("articles", v["id"]), (JsonObject)body["article"]));
            Delete(hc + "/articles/{id}.json", (c, v) => Remove("Article", Find("articles", v["id"])));

            foreach (var (kind, plural) in new[] { ("Article", "articles"), ("Category", "categories"), ("Section", "sections") })
            {
                Get(hc + "/" + plural + "/{id}/translations.json", (c, v) => Find(plural, v["id"]) is JsonObject source
                    ? Page(c, "translations", Translations(kind, Id(source["id"]))) : NotFound());
                Post(hc + "/" + plural + "/{id}/translations.json", (c, v, body) => Find(plural, v["id"]) is JsonObject source
                    ? AddTranslation(c, kind, source, (JsonObject)body["translation"]) : NotFound());
                Put(hc + "/" + plural + "/{id}/translations/{locale}.json", (c, v, body) => Find(plural, v["id"]) is JsonObject source
                    ? UpdateTranslation(kind, source, v["locale"], (JsonObject)body["translation"]) : NotFound());
            }
            Delete(hc + "/translations/{id}.json", (c, v) => Find("translations", v["id"]) is JsonObject t && Data["translations"].Remove(t) ? Results.NoContent() : NotFound());

            app.MapPost(hc + "/articles/attachments.json", async (HttpContext c) =>
            {
                var form = await c.Request.ReadFormAsync();
                var file = form.Files.FirstOrDefault();
                var content = new MemoryStream();
                if (file != null)
                    await file.CopyToAsync(content);
                return Api(c, () => file == null ? Error(400, "RecordInvalid", "A file is required.") : Upload(c, file, content.ToArray(), form["inline"] == "true"));
            });
            Post(hc + "/articles/{id}/bulk_attachments.json", (c, v, body) =>
            {
                if (Find("articles", v["id"]) == null)
                    return NotFound();
                foreach (var id in body["attachment_ids"]?.AsArray() ?? new JsonArray())
                {
                    if (Find("attachments", id.ToString()) is JsonObject attachment)
                        attachment["article_id"] = Id(v["id"]);
                }
                return Results.Ok();
            });
            Get(hc + "/{locale}/articles/{id}/attachments.json", (c, v) => Page(c, "article_attachments", Data["attachments"].Where(a => Id(a["article_id"]) == Id(v["id"]))));
            Get(hc + "/{locale}/articles/{id}/attachments/block.json", (c, v) => Page(c, "article_attachments", Data["attachments"].Where(a => Id(a["article_id"]) == Id(v["id"]) && a["inline"]?.GetValue<bool>() != true)));
            Delete(hc + "/articles/attachments/{id}.json", (c, v) => Find("attachments", v["id"]) is JsonObject a && Data["attachments"].Remove(a) ? Results.NoContent() : NotFound());
            Get("/hc/article_attachments/{id}/{name}", (c, v) => Files.TryGetValue(Id(v["id"]), out var bytes) ? Results.Bytes(bytes, (string)Find("attachments", v["id"])["content_type"]) : NotFound());

            Get(hc + "/{locale}/articles/{id}/labels.json", (c, v) => Page(c, "labels", Data["label_links"].Where(l => Id(l["article_id"]) == Id(v["id"])).Select(l => Find("labels", l["label_id"].ToString())).ToList()));
            Post(hc + "/{locale}/articles/{id}/labels", (c, v, body) => AddLabel(c, v["id"], (string)body["label"]?["name"]));
            Delete(hc + "/{locale}/articles/{id}/labels/{labelId}", (c, v) =>
                Data["label_links"].RemoveAll(l => Id(l["article_id"]) == Id(v["id"]) && Id(l["label_id"]) == Id(v["labelId"])) > 0 ? Results.NoContent() : NotFound());

            Get("/api/v2/guide/permission_groups.json", (c, v) => Json(new JsonObject { ["permission_groups"] = new JsonArray(Data["permission_groups"].Select(g => g.DeepClone()).ToArray()), ["next_page"] = null }));
            Get("/api/v2/guide/permission_groups/{id}.json", (c, v) => One("permission_group", Find("permission_groups", v["id"])));
            Get(hc + "/user_segments.json", (c, v) => Page(c, "user_segments", Data["user_segments"]));
            Get(hc + "/user_segments/{id}.json", (c, v) => One("user_segment", Find("user_segments", v["id"])));

            void Get(string pattern, Func<HttpContext, Dictionary<string, string>, IResult> handle) =>
                app.MapGet(pattern, (HttpContext c) => Api(c, () => handle(c, Values(c))));
            void Delete(string pattern, Func<HttpContext, Dictionary<string, string>, IResult> handle) =>
                app.MapDelete(pattern, (HttpContext c) => Api(c, () => handle(c, Values(c))));
            void Post(string pattern, Func<HttpContext, Dictionary<string, string>, JsonObject, IResult> handle) =>
                app.MapPost(pattern, async (HttpContext c) => { var body = await ReadJsonAsync(c); return Api(c, () => body == null ? Error(400, "InvalidJSON", "The body is not JSON.") : handle(c, Values(c), body)); });
            void Put(string pattern, Func<HttpContext, Dictionary<string, string>, JsonObject, IResult> handle) =>
                app.MapPut(pattern, async (HttpContext c) => { var body = await ReadJsonAsync(c); return Api(c, () => body == null ? Error(400, "InvalidJSON", "The body is not JSON.") : handle(c, Values(c), body)); });
        }

        static void Seed()
        {
            foreach (var spec in Option("user", "admin:password"))
            {
                var p = spec.Split(':', 2);
                Users[p[0]] = p.Length > 1 ? p[1] : "";
            }
            foreach (var spec in Option("client", "YOUR_CLIENT_ID", "YOUR_ZENDESK_CLIENT_ID"))
            {
                var p = spec.Split(':', 2);
                Clients[p[0]] = p.Length > 1 ? p[1] : "stand-in-secret";
            }
            _locales = Option("locale", "en-us").Select(l => l.ToLowerInvariant()).ToList();
            _pageSize = int.Parse(Option("page-size", "30")[0]);
            _throttleEvery = int.Parse(Option("throttle-every", "0")[0]);
            _codeLifetime = TimeSpan.FromSeconds(int.Parse(Option("code-lifetime", "600")[0]));
            Seeded("permission_groups", new JsonObject { ["name"] = "Admins", ["edit"] = new JsonArray(), ["publish"] = new JsonArray(), ["built_in"] = true });
            Seeded("permission_groups", new JsonObject { ["name"] = "Writers", ["edit"] = new JsonArray(), ["publish"] = new JsonArray(), ["built_in"] = false });
            Seeded("user_segments", new JsonObject { ["name"] = "Signed-in users", ["user_type"] = "signed_in_users", ["group_ids"] = new JsonArray(), ["organization_ids"] = new JsonArray(), ["tags"] = new JsonArray(), ["built_in"] = true });
            Seeded("user_segments", new JsonObject { ["name"] = "Agents and admins", ["user_type"] = "staff", ["group_ids"] = new JsonArray(), ["organization_ids"] = new JsonArray(), ["tags"] = new JsonArray(), ["built_in"] = true });
            foreach (var name in Option("category", "Knowledge Base"))
            {
                var category = Seeded("categories", new JsonObject { ["name"] = name, ["description"] = "", ["locale"] = _locales[0], ["source_locale"] = _locales[0], ["position"] = 0, ["outdated"] = false });
                AddTranslationRow("Category", category, _locales[0], name, "");
                var section = Seeded("sections", new JsonObject { ["name"] = "General", ["description"] = "", ["locale"] = _locales[0], ["source_locale"] = _locales[0], ["category_id"] = category["id"].DeepClone(), ["parent_section_id"] = null, ["position"] = 0, ["outdated"] = false });
                AddTranslationRow("Section", section, _locales[0], "General", "");
            }
        }

        /// <summary>
        /// The account's current locale: the Help Center's default one (the first --locale).
        /// </summary>
        static JsonObject CurrentLocale()
        {
            var culture = CultureInfo.GetCultureInfo(_locales[0]);
            return new JsonObject { ["id"] = 1, ["locale"] = culture.Name, ["name"] = culture.EnglishName, ["native_name"] = culture.NativeName, ["presentation_name"] = culture.EnglishName, ["rtl"] = culture.TextInfo.IsRightToLeft };
        }

        static JsonObject Seeded(string kind, JsonObject row)
        {
            row["id"] = _nextId++;
            Data[kind].Add(row);
            Console.WriteLine($"Zendesk: {kind} '{row["name"]}' id={row["id"]}");
            return row;
        }

        static List<string> Option(string name, params string[] defaults) => StandIn.Option("ZENDESK_", name, defaults);

        // ---- OAuth ----

        /// <summary>
        /// The sign-in page of an authorization request: a form that posts the e-mail and password
        /// back with the request's query.
        /// </summary>
        static IResult SignInPage(HttpContext c, string error)
        {
            var q = c.Request.Query;
            if (!Clients.ContainsKey(q["client_id"].ToString()) || q["response_type"] != "code" || !Uri.TryCreate(q["redirect_uri"], UriKind.Absolute, out _))
                return Results.Text("<html><body><p class=\"error\">Invalid authorization request: unknown client, response type or redirect address.</p></body></html>", "text/html", Encoding.UTF8, 400);
            var html = new StringBuilder("<html><head><title>Sign in to Zendesk</title></head><body><h1>Sign in</h1>");
            if (error != null)
                html.Append("<p class=\"error\">").Append(WebUtility.HtmlEncode(error)).Append("</p>");
            html.Append("<form method=\"post\" action=\"/oauth/authorizations/new").Append(WebUtility.HtmlEncode(c.Request.QueryString.Value)).Append("\">")
                .Append("<input name=\"email\" type=\"text\"/><input name=\"password\" type=\"password\"/><input type=\"submit\" value=\"Sign in\"/></form></body></html>");
            return Results.Text(html.ToString(), "text/html", Encoding.UTF8);
        }

        /// <summary>
        /// Signs the user in and sends the browser to the redirect address with a code (and the
        /// state); a wrong password shows the page again.
        /// </summary>
        static async Task<IResult> SignInAsync(HttpContext c)
        {
            var form = await c.Request.ReadFormAsync();
            var q = c.Request.Query;
            lock (Gate)
            {
                if (!Clients.ContainsKey(q["client_id"].ToString()) || q["response_type"] != "code")
                    return SignInPage(c, null);
                if (!Users.TryGetValue(form["email"].ToString(), out var password) || password != form["password"])
                    return SignInPage(c, "Invalid email or password.");
                var code = NewToken();
                Codes[code] = (form["email"].ToString(), q["code_challenge"].ToString(), q["redirect_uri"].ToString(), DateTime.UtcNow + _codeLifetime);
                var state = q.ContainsKey("state") ? "&state=" + Uri.EscapeDataString(q["state"]) : "";
                var redirect = q["redirect_uri"].ToString();
                return Results.Redirect(redirect + (redirect.Contains('?') ? "&" : "?") + "code=" + code + state);
            }
        }

        static async Task<IResult> TokenAsync(HttpContext c)
        {
            var body = await ReadJsonAsync(c);
            string F(string key) => body?[key]?.ToString();
            lock (Gate)
            {
                if (body == null)
                    return Json(new JsonObject { ["error"] = "invalid_request", ["error_description"] = "The request body is not JSON." }, 400);
                if (F("client_id") == null || !Clients.TryGetValue(F("client_id"), out var secret))
                    return Json(new JsonObject { ["error"] = "invalid_client", ["error_description"] = "Client authentication failed due to unknown client, no client authentication included, or unsupported authentication method." }, 401);
                string user;
                switch (F("grant_type"))
                {
                    case "authorization_code":
                        if (F("code") == null || !Codes.Remove(F("code"), out var code))
                            return Json(new JsonObject { ["error"] = "invalid_grant", ["error_description"] = "The provided authorization grant is invalid, expired, revoked, or was issued to another client." }, 400);
                        if (code.Expires <= DateTime.UtcNow)
                            return Json(new JsonObject { ["error"] = "invalid_grant", ["error_description"] = "The authorization code has expired." }, 400);
                        if (F("redirect_uri") != code.Redirect)
                            return Json(new JsonObject { ["error"] = "invalid_grant", ["error_description"] = "The redirect URI does not match the one of the authorization request." }, 400);
                        // Here a code_verifier is always required, and any client_secret sent with
                        // an authorization_code grant is ignored. Zendesk also accepts a
                        // confidential client's client_secret in place of a PKCE verifier.
                        if (F("code_verifier") == null || Challenge(F("code_verifier")) != code.Challenge)
                            return Json(new JsonObject { ["error"] = "invalid_grant", ["error_description"] = "The code verifier does not match the code challenge." }, 400);
                        user = code.User;
                        break;
                    case "refresh_token":
                        if (F("refresh_token") == null || !RefreshTokens.TryGetValue(F("refresh_token"), out user))
                            return Json(new JsonObject { ["error"] = "invalid_grant", ["error_description"] = "The refresh token is invalid or expired." }, 400);
                        break;
                    case "client_credentials":
                        if (F("client_secret") != secret)
                            return Json(new JsonObject { ["error"] = "invalid_client", ["error_description"] = "The client secret is wrong." }, 401);
                        user = Users.Keys.First();
                        break;
                    default:
                        return Json(new JsonObject { ["error"] = "unsupported_grant_type", ["error_description"] = "The grant type is not supported." }, 400);
                }
                var access = NewToken();
                AccessTokens[access] = user;
                var reply = new JsonObject { ["access_token"] = access, ["token_type"] = "bearer", ["scope"] = F("scope") ?? "read hc:write", ["expires_in"] = int.TryParse(F("expires_in"), out var life) ? life : 172800 };
                // A refresh token stays good (it is handed back on a refresh), so two windows that
                // refresh at once both succeed.
                if (F("grant_type") == "refresh_token")
                    reply["refresh_token"] = F("refresh_token");
                else if (F("grant_type") != "client_credentials")
                {
                    var refresh = NewToken();
                    RefreshTokens[refresh] = user;
                    reply["refresh_token"] = refresh;
                }
                return Json(reply);
            }
        }

        static string Challenge(string verifier) =>
            Convert.ToBase64String(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        // ---- Help Center ----

        /// <summary>
        /// Checks the bearer token, answers every n-th request with 429 when throttling, then runs
        /// the handler under the one lock that guards all data.
        /// </summary>
        static IResult Api(HttpContext c, Func<IResult> handle)
        {
            lock (Gate)
            {
                string auth = c.Request.Headers.Authorization;
                // Only OAuth bearer tokens are accepted here. Zendesk also takes basic
                // authentication with an agent's email and password or API token.
                if (auth == null || !auth.StartsWith("Bearer ") || !AccessTokens.ContainsKey(auth.Substring(7)))
                    return Json(new JsonObject { ["error"] = "invalid_token", ["error_description"] = "The access token provided is expired, revoked, malformed or invalid for other reasons." }, 401);
                if (_throttleEvery > 0 && ++_requests % _throttleEvery == 0)
                {
                    c.Response.Headers["Retry-After"] = "1";
                    return Json(new JsonObject { ["error"] = "TooManyRequests", ["description"] = "You have exceeded the rate limit." }, 429);
                }
                return handle();
            }
        }

        static Dictionary<string, string> Values(HttpContext c) => c.Request.RouteValues.ToDictionary(v => v.Key, v => Convert.ToString(v.Value));

        /// <summary>
        /// One page of the listing (?page=n, per_page), with next_page as an absolute link to the
        /// next one while there is more.
        /// </summary>
        static IResult Page(HttpContext c, string name, IEnumerable<JsonObject> items)
        {
            var all = items.Where(i => i != null).ToList();
            var page = int.TryParse(c.Request.Query["page"], out var p) && p > 0 ? p : 1;
            // per_page has no upper bound here. Zendesk caps it at 100 items per page.
            var perPage = int.TryParse(c.Request.Query["per_page"], out var pp) && pp > 0 ? pp : _pageSize;
            var pageCount = Math.Max(1, (all.Count + perPage - 1) / perPage);
            string Link(int n)
            {
                var query = c.Request.Query.Where(q => q.Key != "page" && q.Key != "per_page").Select(q => q.Key + "=" + Uri.EscapeDataString(q.Value))
                    .Append("page=" + n).Append("per_page=" + perPage);
                return $"{c.Request.Scheme}://{c.Request.Host}{c.Request.Path}?{string.Join("&", query)}";
            }
            // Rows keep the order in which they were made, and any sort_by or sort_order in the
            // query is ignored, even though the reply names position ascending. Zendesk orders its
            // listings by these parameters.
            return Json(new JsonObject
            {
                [name] = new JsonArray(all.Skip((page - 1) * perPage).Take(perPage).Select(i => i.DeepClone()).ToArray()),
                ["page"] = page,
                ["per_page"] = perPage,
                ["page_count"] = pageCount,
                ["count"] = all.Count,
                ["previous_page"] = page > 1 ? Link(page - 1) : null,
                ["next_page"] = page < pageCount ? Link(page + 1) : null,
                ["sort_by"] = "position",
                ["sort_order"] = "asc"
            });
        }

        static IResult One(string name, JsonObject item) => item == null ? NotFound() : Json(new JsonObject { [name] = item.DeepClone() });

        /// <summary>
        /// The items as seen in a locale: those with a translation in it carry its title or name.
        /// </summary>
        static List<JsonObject> Localized(IEnumerable<JsonObject> items, string kind, string locale)
        {
            var result = new List<JsonObject>();
            foreach (var item in items)
            {
                var translation = Translations(kind, Id(item["id"])).FirstOrDefault(t => (string)t["locale"] == locale.ToLowerInvariant());
                if (translation == null)
                    continue;
                var copy = (JsonObject)item.DeepClone();
                copy["locale"] = translation["locale"].DeepClone();
                copy[kind == "Article" ? "title" : "name"] = translation["title"].DeepClone();
                result.Add(copy);
            }
            return result;
        }

        static IEnumerable<JsonObject> Translations(string kind, long id) =>
            Data["translations"].Where(t => (string)t["source_type"] == kind && Id(t["source_id"]) == id);

        /// <summary>
        /// A new category, section (of the parent category) or article (in the parent section),
        /// with its translation in its locale.
        /// </summary>
        static IResult Create(HttpContext c, string kind, string locale, JsonObject item, JsonObject parent)
        {
            if (item == null)
                return Error(400, "RecordInvalid", "The " + kind.ToLowerInvariant() + " is missing.");
            var title = (string)item[kind == "Article" ? "title" : "name"];
            if (string.IsNullOrWhiteSpace(title))
                return Error(400, "RecordInvalid", (kind == "Article" ? "Title" : "Name") + " is required.");
            if (kind != "Category" && parent == null)
                return NotFound();
            locale = (locale ?? (string)item["locale"] ?? _locales[0]).ToLowerInvariant();
            if (!_locales.Contains(locale))
                return Error(400, "RecordInvalid", "Locale " + locale + " is not enabled for this Help Center.");
            var plural = kind == "Category" ? "categories" : kind == "Section" ? "sections" : "articles";
            var row = new JsonObject();
            foreach (var field in item.Where(f => f.Key != "id"))
                row[field.Key] = field.Value?.DeepClone();
            row["id"] = _nextId++;
            row["locale"] = locale;
            row["source_locale"] = locale;
            row["outdated"] = false;
            row["position"] = item["position"] is JsonNode position && position.GetValue<int>() >= 0 ? position.DeepClone() : Data[plural].Count;
            if (kind == "Section")
                row["category_id"] = parent["id"].DeepClone();
            if (kind == "Article")
            {
                row["section_id"] = parent["id"].DeepClone();
                row["draft"] = item["draft"]?.DeepClone() ?? false;
                row["body"] = item["body"]?.DeepClone();
            }
            row["url"] = $"{c.Request.Scheme}://{c.Request.Host}/api/v2/help_center/{locale}/{plural}/{row["id"]}.json";
            row["html_url"] = $"{c.Request.Scheme}://{c.Request.Host}/hc/{locale}/{plural}/{row["id"]}";
            Data[plural].Add(row);
            AddTranslationRow(kind, row, locale, title, (string)(kind == "Article" ? item["body"] : item["description"]) ?? "", item["draft"]?.GetValue<bool>() ?? false);
            return Json(new JsonObject { [kind.ToLowerInvariant()] = row.DeepClone() }, 201);
        }

        static IResult Update(string name, JsonObject row, JsonObject item)
        {
            if (row == null)
                return NotFound();
            if (item == null)
                return Error(400, "RecordInvalid", "The " + name + " is missing.");
            foreach (var field in item.Where(f => f.Key != "id"))
                row[field.Key] = field.Value?.DeepClone();
            return One(name, row);
        }

        /// <summary>
        /// Deletes the item with its translations; a category takes its sections along, a section
        /// its subsections and articles.
        /// </summary>
        static IResult Remove(string kind, JsonObject row)
        {
            if (row == null)
                return NotFound();
            var id = Id(row["id"]);
            var plural = kind == "Category" ? "categories" : kind == "Section" ? "sections" : "articles";
            Data[plural].Remove(row);
            Data["translations"].RemoveAll(t => (string)t["source_type"] == kind && Id(t["source_id"]) == id);
            if (kind == "Category")
                foreach (var section in Data["sections"].Where(s => Id(s["category_id"]) == id).ToList())
                    Remove("Section", section);
            if (kind == "Section")
            {
                foreach (var section in Data["sections"].Where(s => Id(s["parent_section_id"]) == id).ToList())
                    Remove("Section", section);
                foreach (var article in Data["articles"].Where(a => Id(a["section_id"]) == id).ToList())
                    Remove("Article", article);
            }
            if (kind == "Article")
            {
                Data["label_links"].RemoveAll(l => Id(l["article_id"]) == id);
                Data["attachments"].RemoveAll(a => Id(a["article_id"]) == id);
            }
            return Results.NoContent();
        }

        static JsonObject AddTranslationRow(string kind, JsonObject source, string locale, string title, string body, bool draft = false)
        {
            var row = new JsonObject
            {
                ["id"] = _nextId++,
                ["source_id"] = source["id"].DeepClone(),
                ["source_type"] = kind,
                ["locale"] = locale,
                ["title"] = title,
                ["body"] = body,
                ["outdated"] = false,
                ["draft"] = draft,
                ["updated_by_id"] = 1,
                ["created_by_id"] = 1
            };
            row["url"] = $"{source["url"]}".Replace(".json", $"/translations/{locale}.json");
            row["html_url"] = (string)source["html_url"];
            Data["translations"].Add(row);
            return row;
        }

        static IResult AddTranslation(HttpContext c, string kind, JsonObject source, JsonObject item)
        {
            var locale = ((string)item?["locale"])?.ToLowerInvariant();
            if (item == null || string.IsNullOrWhiteSpace((string)item["title"]) || locale == null)
                return Error(400, "RecordInvalid", "Title and locale are required.");
            if (!_locales.Contains(locale))
                return Error(400, "RecordInvalid", "Locale " + locale + " is not enabled for this Help Center.");
            if (Translations(kind, Id(source["id"])).Any(t => (string)t["locale"] == locale))
                return Error(400, "RecordInvalid", "Locale has already been taken.");
            var row = AddTranslationRow(kind, source, locale, (string)item["title"], (string)item["body"] ?? "", item["draft"]?.GetValue<bool>() ?? false);
            return Json(new JsonObject { ["translation"] = row.DeepClone() }, 201);
        }

        /// <summary>
        /// Updates a translation; the one in the source locale also sets the item's own title (or
        /// name), body and draft state.
        /// </summary>
        static IResult UpdateTranslation(string kind, JsonObject source, string locale, JsonObject item)
        {
            var row = Translations(kind, Id(source["id"])).FirstOrDefault(t => (string)t["locale"] == locale.ToLowerInvariant());
            if (row == null)
                return NotFound();
            if (item == null)
                return Error(400, "RecordInvalid", "The translation is missing.");
            foreach (var field in item.Where(f => f.Key != "id" && f.Key != "locale"))
                row[field.Key] = field.Value?.DeepClone();
            if ((string)source["source_locale"] == (string)row["locale"])
            {
                source[kind == "Article" ? "title" : "name"] = row["title"].DeepClone();
                source[kind == "Article" ? "body" : "description"] = row["body"]?.DeepClone();
                if (kind == "Article")
                    source["draft"] = row["draft"]?.DeepClone();
            }
            return Json(new JsonObject { ["translation"] = row.DeepClone() });
        }

        static IResult Upload(HttpContext c, IFormFile file, byte[] content, bool inline)
        {
            var id = _nextId++;
            Files[id] = content;
            var row = new JsonObject
            {
                ["id"] = id,
                ["url"] = $"{c.Request.Scheme}://{c.Request.Host}/api/v2/help_center/articles/attachments/{id}.json",
                ["article_id"] = null,
                ["file_name"] = file.FileName,
                ["content_url"] = $"{c.Request.Scheme}://{c.Request.Host}/hc/article_attachments/{id}/{Uri.EscapeDataString(file.FileName)}",
                ["content_type"] = file.ContentType ?? "application/octet-stream",
                ["size"] = content.Length,
                ["inline"] = inline
            };
            Data["attachments"].Add(row);
            return Json(new JsonObject { ["article_attachment"] = row.DeepClone() }, 201);
        }

        /// <summary>
        /// Puts the label (made when no label has the name) on the article.
        /// </summary>
        static IResult AddLabel(HttpContext c, string articleId, string name)
        {
            if (Find("articles", articleId) == null)
                return NotFound();
            if (string.IsNullOrWhiteSpace(name))
                return Error(400, "RecordInvalid", "Name is required.");
            var label = Data["labels"].FirstOrDefault(l => string.Equals((string)l["name"], name, StringComparison.OrdinalIgnoreCase));
            if (label == null)
            {
                label = new JsonObject { ["id"] = _nextId++, ["name"] = name, ["created_at"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"), ["updated_at"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ") };
                label["url"] = $"{c.Request.Scheme}://{c.Request.Host}/api/v2/help_center/articles/labels/{label["id"]}.json";
                Data["labels"].Add(label);
            }
            if (!Data["label_links"].Any(l => Id(l["article_id"]) == Id(articleId) && Id(l["label_id"]) == Id(label["id"])))
                Data["label_links"].Add(new JsonObject { ["article_id"] = Id(articleId), ["label_id"] = label["id"].DeepClone() });
            return Json(new JsonObject { ["label"] = label.DeepClone() }, 201);
        }

        static JsonObject Find(string kind, string id) => long.TryParse(id, out var n) ? Data[kind].FirstOrDefault(r => Id(r["id"]) == n) : null;

        static long Id(JsonNode node) => node != null && long.TryParse(node.ToString(), out var n) ? n : -1;

        static long Id(string text) => long.TryParse(text, out var n) ? n : -1;

        static async Task<JsonObject> ReadJsonAsync(HttpContext c)
        {
            try
            {
                return JsonNode.Parse(await new StreamReader(c.Request.Body).ReadToEndAsync()) as JsonObject;
            }
            catch (System.Text.Json.JsonException)
            {
                return null;
            }
        }

        static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(20)).ToLowerInvariant();

        static IResult NotFound() => Json(new JsonObject { ["error"] = "RecordNotFound", ["description"] = "Not found" }, 404);

        static IResult Error(int status, string error, string description) => Json(new JsonObject { ["error"] = error, ["description"] = description }, status);

        static IResult Json(JsonNode node, int status = 200) => Results.Text(node.ToJsonString(), "application/json", Encoding.UTF8, status);
    }
}
