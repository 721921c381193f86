// Stands in for a Confluence server (REST API v1) as 027_TELTATROCatapultConfluenceImport calls it:
// the space list, a space's pages (with children.page expanded, or depth=root), a page with its
// rendered body (expand=body.view), a page's child pages, content by title, and attachment
// downloads. All GET, with Basic auth (user:password, or user:API token on Cloud). In memory.
//
// Start (HTTPS with the fixed certificate localhost.pfx, like servicenow):
//   dotnet run --project stubs/Servers -- confluence --urls https://127.0.0.1:8444 [options]
// Clients reach it as https://localhost:8444.
// Options:
//   --flavour cloud|server   cloud (default) answers under /wiki/rest/api/... and /wiki/download/...;
//                            server answers at the root (/rest/api/..., /download/...), so a client
//                            that tries Cloud first gets 404 there and falls back to Server
//   --user name:password     an account (repeatable; default admin:password)
//   --seed file.json         the spaces, pages and attachments to serve instead of the built-in ones:
//                            {"spaces":[{"key":"DOC","name":"Guide","pages":[{"id":"101","title":"Welcome",
//                             "parent":null,"body":"<p>...</p>","attachments":{"a.png":"<base64>"}}]}]}
// Page bodies are kept in storage form; body.view renders <ac:link><ri:page ri:content-title="T"/></ac:link>
// as a link to that page (Cloud: /wiki/spaces/KEY/pages/ID/Title, Server: /display/KEY/Title, or
// /pages/viewpage.action?pageId=ID for a title that holds any of % & ? / \ ; " + : or ends in a
// character that is not a letter or digit) and
// <ac:image><ri:attachment ri:filename="f"/></ac:image> as an image whose src is the thumbnail and whose
// data-image-src is the attachment download. Listings are paged by start/limit (limit at most 100;
// children expanded in a listing come 25 at a time, as Confluence does).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Stubs.Servers
{
    public static class Confluence
    {
        const int MaxLimit = 100;
        const int ExpandedChildrenLimit = 25;

        class Page
        {
            public string Id, Title, Parent, Body, Space;
            public Dictionary<string, byte[]> Attachments = new Dictionary<string, byte[]>();
        }

        static readonly List<(string Key, string Name)> Spaces = new List<(string, string)>();
        static readonly List<Page> Pages = new List<Page>();
        static readonly Dictionary<string, string> Users = new Dictionary<string, string>();
        static string _prefix;

        // A 2x2 PNG, the built-in image attachment.
        const string SamplePng = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEElEQVR4nGPQ6w4HIgYIBQAdKgRBwvFrKQAAAABJRU5ErkJggg==";

        public static void Map(WebApplication app)
        {
            Seed();
            string p = _prefix;

            app.MapGet(p + "/rest/api/space", (HttpContext c) => Api(c, () => Paged(c, Spaces.Select((s, i) => (JsonNode)new JsonObject { ["id"] = 98305 + i, ["key"] = s.Key, ["name"] = s.Name, ["type"] = "global" }))));
            app.MapGet(p + "/rest/api/space/{key}/content/page", (HttpContext c, string key) => Api(c, () =>
            {
                if (!Spaces.Any(s => s.Key == key))
                    return Error(404, "No space with key : " + key);
                var pages = Pages.Where(page => page.Space == key && (c.Request.Query["depth"] != "root" || page.Parent == null));
                bool children = c.Request.Query["expand"].ToString().Split(',').Contains("children.page");
                return Paged(c, pages.Select(page => Summary(page, children)));
            }));
            app.MapGet(p + "/rest/api/content/{id}", (HttpContext c, string id) => Api(c, () =>
            {
                var page = Pages.FirstOrDefault(x => x.Id == id);
                if (page == null)
                    return Error(404, "No content found with id : " + id);
                var json = Summary(page, false);
                if (c.Request.Query["expand"].ToString().Split(',').Contains("body.view"))
                    json["body"] = new JsonObject { ["view"] = new JsonObject { ["value"] = Render(page), ["representation"] = "view" } };
                return Json(json);
            }));
            app.MapGet(p + "/rest/api/content/{id}/child/page", (HttpContext c, string id) => Api(c, () =>
                Pages.Any(x => x.Id == id)
                    ? Paged(c, Pages.Where(x => x.Parent == id).Select(x => Summary(x, false)))
                    : Error(404, "No content found with id : " + id)));
            app.MapGet(p + "/rest/api/content", (HttpContext c) => Api(c, () =>
            {
                string title = c.Request.Query["title"], space = c.Request.Query["spaceKey"];
                var found = Pages.Where(x => (title == null || x.Title == title) && (space == null || x.Space == space));
                return Paged(c, found.Select(x => Summary(x, false)));
            }));
            // Thumbnails are served as the attachments themselves.
            app.MapGet(p + "/download/{kind}/{id}/{file}", (HttpContext c, string kind, string id, string file) => Api(c, () =>
            {
                var page = Pages.FirstOrDefault(x => x.Id == id);
                if ((kind != "attachments" && kind != "thumbnails") || page == null || !page.Attachments.TryGetValue(file, out var bytes))
                    return Error(404, "Attachment not found");
                return Results.Bytes(bytes, file.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "application/octet-stream");
            }));
        }

        static void Seed()
        {
            _prefix = Option("flavour", "cloud")[0] == "server" ? "" : "/wiki";
            foreach (var user in Option("user", "admin:password"))
                Users[user.Split(':', 2)[0]] = user.Split(':', 2).ElementAtOrDefault(1) ?? "";

            var seed = Option("seed").FirstOrDefault();
            var root = seed != null ? JsonNode.Parse(File.ReadAllText(seed)) : DefaultSeed();
            foreach (var space in root["spaces"].AsArray())
            {
                Spaces.Add(((string)space["key"], (string)space["name"]));
                foreach (var page in space["pages"].AsArray())
                {
                    var item = new Page { Id = (string)page["id"], Title = (string)page["title"], Parent = (string)page["parent"], Body = (string)page["body"] ?? "", Space = (string)space["key"] };
                    foreach (var attachment in page["attachments"]?.AsObject() ?? new JsonObject())
                        item.Attachments[attachment.Key] = Convert.FromBase64String((string)attachment.Value);
                    Pages.Add(item);
                }
            }
        }

        static JsonNode DefaultSeed()
        {
            JsonObject P(string id, string title, string parent, string body, bool image = false) => new JsonObject
            {
                ["id"] = id, ["title"] = title, ["parent"] = parent, ["body"] = body,
                ["attachments"] = image ? new JsonObject { ["orchard.png"] = SamplePng } : null
            };
            return new JsonObject
            {
                ["spaces"] = new JsonArray
                {
                    new JsonObject
                    {
                        ["key"] = "DOC", ["name"] = "Orchard Guide",
                        ["pages"] = new JsonArray
                        {
                            P("101", "Welcome", null, "<p>Welcome to the orchard guide.</p><p>Start with <ac:link><ri:page ri:content-title=\"Planting Trees\" /></ac:link>.</p><p><ac:image><ri:attachment ri:filename=\"orchard.png\" /></ac:image></p>", true),
                            P("102", "Planting Trees", "101", "<h2>When to plant</h2><p style=\"color: green;\">In <strong>late autumn</strong>.<span> </span> Back to <ac:link><ri:page ri:content-title=\"Welcome\" /></ac:link>.</p>"),
                            P("103", "Pruning", "101", "<p class=\"tip\">Prune apple and pear trees in late winter.</p>"),
                            P("104", "Harvest", null, "<p>Pick when ripe; see <ac:link><ri:page ri:content-title=\"Pruning\" /></ac:link>.</p>")
                        }
                    },
                    new JsonObject
                    {
                        ["key"] = "OPS", ["name"] = "Operations",
                        ["pages"] = new JsonArray { P("201", "Runbook", null, "<p>Restart the pump.</p>") }
                    }
                }
            };
        }

        static JsonObject Summary(Page page, bool children)
        {
            var json = new JsonObject { ["id"] = page.Id, ["type"] = "page", ["status"] = "current", ["title"] = page.Title };
            if (children)
            {
                var all = Pages.Where(x => x.Parent == page.Id).ToList();
                var shown = all.Take(ExpandedChildrenLimit).Select(x => (JsonNode)Summary(x, false)).ToArray();
                json["children"] = new JsonObject { ["page"] = new JsonObject { ["results"] = new JsonArray(shown), ["start"] = 0, ["limit"] = ExpandedChildrenLimit, ["size"] = shown.Length } };
            }
            return json;
        }

        /// <summary>
        /// The body in view form: page links and attached images as the flavour renders them.
        /// </summary>
        static string Render(Page page)
        {
            string html = Regex.Replace(page.Body, @"<ac:link>\s*<ri:page ri:content-title=""([^""]*)""\s*/>\s*</ac:link>", m =>
            {
                string title = WebUtility.HtmlDecode(m.Groups[1].Value);
                var target = Pages.FirstOrDefault(x => x.Title == title && x.Space == page.Space);
                if (target == null)
                    return $"<a class=\"createlink\" href=\"{_prefix}/pages/createpage.action?spaceKey={page.Space}\">{m.Groups[1].Value}</a>";
                string href = _prefix == "/wiki"
                    ? $"/wiki/spaces/{target.Space}/pages/{target.Id}/{Uri.EscapeDataString(target.Title).Replace("%20", "+")}"
                    : target.Title.IndexOfAny("%&?/\\;\"+:".ToCharArray()) >= 0 || !char.IsLetterOrDigit(target.Title.LastOrDefault())
                        ? $"/pages/viewpage.action?pageId={target.Id}"
                        : $"/display/{target.Space}/{Uri.EscapeDataString(target.Title).Replace("%20", "+")}";
                return $"<a href=\"{href}\" data-linked-resource-id=\"{target.Id}\">{m.Groups[1].Value}</a>";
            });
            return Regex.Replace(html, @"<ac:image>\s*<ri:attachment ri:filename=""([^""]*)""\s*/>\s*</ac:image>", m =>
            {
                string file = Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[1].Value));
                return $"<img class=\"confluence-embedded-image\" src=\"{_prefix}/download/thumbnails/{page.Id}/{file}?version=1&amp;api=v2\" " +
                       $"data-image-src=\"{_prefix}/download/attachments/{page.Id}/{file}?version=1&amp;api=v2\" data-linked-resource-container-id=\"{page.Id}\" />";
            });
        }

        static IResult Api(HttpContext c, Func<IResult> handle)
        {
            lock (Pages)
            {
                string auth = c.Request.Headers.Authorization;
                string[] pair = null;
                if (auth != null && auth.StartsWith("Basic "))
                {
                    try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':', 2); }
                    catch (FormatException) { }
                }
                if (pair == null || pair.Length != 2 || !Users.TryGetValue(pair[0], out var password) || password != pair[1])
                {
                    c.Response.Headers.WWWAuthenticate = "Basic realm=\"Confluence\"";
                    return Error(401, "Basic authentication with passwords is deprecated or the credentials are wrong.");
                }
                return handle();
            }
        }

        static IResult Paged(HttpContext c, IEnumerable<JsonNode> all)
        {
            int start = int.TryParse(c.Request.Query["start"], out var s) ? Math.Max(0, s) : 0;
            int limit = int.TryParse(c.Request.Query["limit"], out var l) ? Math.Clamp(l, 1, MaxLimit) : 25;
            var results = all.Skip(start).Take(limit).Select(x => x.DeepClone()).ToArray();
            return Json(new JsonObject { ["results"] = new JsonArray(results), ["start"] = start, ["limit"] = limit, ["size"] = results.Length });
        }

        static IResult Json(JsonNode node) => Results.Text(node.ToJsonString(), "application/json");

        static IResult Error(int status, string message) =>
            Results.Text(new JsonObject { ["statusCode"] = status, ["message"] = message }.ToJsonString(), "application/json", statusCode: status);

        static List<string> Option(string name, params string[] defaults) => StandIn.Option(null, name, defaults);
    }
}
