// Stands in for a ServiceNow instance (https://<instance>.service-now.com) as 004_TELTATROServiceNowKit
// and 026_TELTATROServiceNowCommonKit call it: the OAuth token endpoint (/oauth_token.do), the Table
// API (/api/now/table), the Attachment API (/api/now/attachment) and the scripted "TorbeTra Connect
// API" (status, checkout, recall) registered in sys_ws_definition. Everything is held in memory.
//
// Start (HTTPS with the fixed certificate localhost.pfx, password-less, for localhost and 127.0.0.1):
//   dotnet run --project stubs/Servers -- servicenow --urls https://127.0.0.1:8443 [options]
// Clients reach it as https://localhost:8443 (Mono does not match the certificate's IP entry) once
// localhost.crt is trusted (see the README).
// Options (each may be repeated; without it, the environment variable SERVICENOW_<NAME>, e.g.
// SERVICENOW_USER, holds the values separated by ';'; without either, the default applies):
//   --user name:password[:role,role]  a sys_user (default admin:password:admin). The API needs the
//                                     role admin or snc_platform_rest_api_access, else 403.
//   --client id:secret[:user]         an OAuth client (default stand-in:stand-in-secret); the user is
//                                     the one a client_credentials grant acts for (default: first user)
//   --kb Title                        a kb_knowledge_base (default IT and Knowledge)
//   --category "KB title/Label[/Label]"  a kb_category chain under a knowledge base (default:
//                                     General under the first knowledge base)
//   --plugin id                       an active v_plugin (default com.snc.i18n.german, com.snc.i18n.french)
//   --versioning available|unregistered|plugin-inactive|feature-disabled  what the scripted API
//                                     reports (default available); unregistered leaves it out of
//                                     sys_ws_definition, so the client falls back to legacy mode
//   --token-lifetime seconds          life of an access token (default 1800)
//   --allowed-types ext,ext           like glide.attachment.extensions: other file types are refused
//                                     with "Invalid file type" (default: every type is allowed)
// Seeded sys_ids are derived from the table and name (an MD5), so they are the same on every start;
// they are printed at start-up.
// sysparm_query: terms joined by ^ (AND) and ^OR, operators = != LIKE NOT LIKE STARTSWITH ENDSWITH IN
// NOT IN ISEMPTY ISNOTEMPTY, and ORDERBY / ORDERBYDESC; field names only (no dot-walking), values
// compared as text ignoring case; a term it cannot read is answered with 400 (not ignored).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Row = System.Collections.Generic.Dictionary<string, string>;

namespace Stubs.Servers
{
    public static class ServiceNow
    {
        const string ApiName = "TorbeTra Connect API";
        const string ApiBaseUri = "/api/x_tt_connect/connect";

        static readonly object Gate = new object();
        static readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        static readonly Dictionary<string, (string User, DateTime Expires)> AccessTokens = new Dictionary<string, (string, DateTime)>();
        static readonly Dictionary<string, (string User, string Client)> RefreshTokens = new Dictionary<string, (string, string)>();
        static readonly Dictionary<string, (string Secret, string User)> Clients = new Dictionary<string, (string, string)>();
        static readonly Dictionary<string, (string Password, string[] Roles)> Users = new Dictionary<string, (string, string[])>();
        static TimeSpan _tokenLifetime;
        static string[] _allowedTypes;
        static string _versioning;
        static int _nextNumber = 10001;

        // The tables served, each with its reference fields and the table they point at ("@field":
        // the table is named by that field of the row).
        static readonly Dictionary<string, Dictionary<string, string>> References = new Dictionary<string, Dictionary<string, string>>
        {
            ["kb_knowledge"] = new Dictionary<string, string> { ["kb_knowledge_base"] = "kb_knowledge_base", ["kb_category"] = "kb_category", ["parent"] = "kb_knowledge", ["author"] = "sys_user" },
            ["kb_knowledge_base"] = new Dictionary<string, string> { ["owner"] = "sys_user" },
            ["kb_category"] = new Dictionary<string, string> { ["parent_id"] = "@parent_table" },
            ["kb_keyword"] = new Dictionary<string, string>(),
            ["kb_knowledge_keyword"] = new Dictionary<string, string> { ["knowledge"] = "kb_knowledge" },
            ["label"] = new Dictionary<string, string> { ["owner"] = "sys_user" },
            ["label_entry"] = new Dictionary<string, string> { ["label"] = "label" },
            ["sys_translated_text"] = new Dictionary<string, string> { ["documentkey"] = "@tablename" },
            ["sys_user"] = new Dictionary<string, string>(),
            ["v_plugin"] = new Dictionary<string, string>(),
            ["sys_ws_definition"] = new Dictionary<string, string>(),
            ["sys_attachment"] = new Dictionary<string, string>()
        };

        static readonly Dictionary<string, List<Row>> Tables = References.Keys.ToDictionary(t => t, t => new List<Row>());

        static readonly Regex Condition = new Regex(@"^(?<f>[a-z0-9_]+?)(?<op>!=|=|NOT LIKE|LIKE|NOT IN|IN|STARTSWITH|ENDSWITH|ISEMPTY|ISNOTEMPTY)(?<v>.*)$", RegexOptions.Singleline);

        public static void Map(WebApplication app)
        {
            Seed();

            app.MapPost("/oauth_token.do", (Delegate)Token);

            app.MapGet("/api/now/table/{table}", (HttpContext c, string table) => Api(c, table, (user, rows) => List(c, table, rows)));
            app.MapGet("/api/now/table/{table}/{id}", (HttpContext c, string table, string id) => Api(c, table, (user, rows) => One(c, table, Find(rows, id))));
            app.MapPost("/api/now/table/{table}", async (HttpContext c, string table) =>
            {
                var body = await StandIn.ReadJsonAsync(c);
                return Api(c, table, (user, rows) => body == null ? BadJson() : Insert(c, table, user, body));
            });
            app.MapMethods("/api/now/table/{table}/{id}", new[] { "PATCH", "PUT" }, async (HttpContext c, string table, string id) =>
            {
                var body = await StandIn.ReadJsonAsync(c);
                return Api(c, table, (user, rows) => body == null ? BadJson() : Update(c, table, user, Find(rows, id), body));
            });
            app.MapDelete("/api/now/table/{table}/{id}", (HttpContext c, string table, string id) => Api(c, table, (user, rows) => Delete(table, Find(rows, id))));

            app.MapPost("/api/now/attachment/file", async (HttpContext c) =>
            {
                var content = new MemoryStream();
                await c.Request.Body.CopyToAsync(content);
                return Api(c, "sys_attachment", (user, rows) => Upload(c, user, content.ToArray()));
            });
            app.MapGet("/api/now/attachment", (HttpContext c) => Api(c, "sys_attachment", (user, rows) => List(c, "sys_attachment", rows)));
            app.MapGet("/api/now/attachment/{id}", (HttpContext c, string id) => Api(c, "sys_attachment", (user, rows) => One(c, "sys_attachment", Find(rows, id))));
            app.MapGet("/api/now/attachment/{id}/file", (HttpContext c, string id) => Api(c, "sys_attachment", (user, rows) =>
                Find(rows, id) is Row row ? Results.Bytes(Files[id], Get(row, "content_type")) : NotFound()));
            app.MapDelete("/api/now/attachment/{id}", (HttpContext c, string id) => Api(c, "sys_attachment", (user, rows) => Delete("sys_attachment", Find(rows, id))));

            // The scripted API answers under the base_uri its sys_ws_definition row names.
            app.MapPost("/api/{scope}/{name}/{operation}/{id}", (HttpContext c, string scope, string name, string operation, string id) =>
                Api(c, "kb_knowledge", (user, rows) => Scripted(user, rows, $"/api/{scope}/{name}", operation, id)));
        }

        static void Seed()
        {
            _tokenLifetime = TimeSpan.FromSeconds(int.Parse(Option("token-lifetime", "1800")[0]));
            _allowedTypes = Option("allowed-types", "").SelectMany(s => s.Split(',', StringSplitOptions.RemoveEmptyEntries)).ToArray();
            _versioning = Option("versioning", "available")[0];

            foreach (var spec in Option("user", "admin:password:admin"))
            {
                var p = spec.Split(':');
                Users[p[0]] = (p[1], p.Length > 2 ? p[2].Split(',') : new string[0]);
                Seeded("sys_user", p[0], new Row { ["user_name"] = p[0], ["name"] = p[0], ["roles"] = p.Length > 2 ? p[2] : "", ["active"] = "true" });
            }
            foreach (var spec in Option("client", "stand-in:stand-in-secret"))
            {
                var p = spec.Split(':');
                Clients[p[0]] = (p[1], p.Length > 2 ? p[2] : Users.Keys.First());
                Console.WriteLine($"ServiceNow: OAuth client {p[0]}");
            }
            var knowledgeBases = Option("kb", "IT", "Knowledge");
            foreach (var title in knowledgeBases)
                Seeded("kb_knowledge_base", title, new Row { ["title"] = title, ["description"] = "", ["active"] = "true", ["kb_version"] = "3", ["owner"] = Stable("sys_user", Users.Keys.First()) });
            foreach (var path in Option("category", knowledgeBases[0] + "/General"))
            {
                var steps = path.Split('/');
                for (var i = 1; i < steps.Length; i++)
                {
                    var parentTable = i == 1 ? "kb_knowledge_base" : "kb_category";
                    var parent = Stable(parentTable, string.Join("/", steps.Take(i)));
                    if (Find(Tables["kb_category"], Stable("kb_category", string.Join("/", steps.Take(i + 1)))) == null)
                        Seeded("kb_category", string.Join("/", steps.Take(i + 1)), new Row { ["label"] = steps[i], ["parent_table"] = parentTable, ["parent_id"] = parent, ["active"] = "true" });
                }
            }
            foreach (var id in Option("plugin", "com.snc.i18n.german", "com.snc.i18n.french"))
                Seeded("v_plugin", id, new Row { ["id"] = id, ["name"] = id, ["active"] = "active" });
            if (_versioning != "unregistered")
                Seeded("sys_ws_definition", ApiName, new Row { ["name"] = ApiName, ["base_uri"] = ApiBaseUri, ["short_description"] = "Knowledge article versioning", ["active"] = "true" });
        }

        static void Seeded(string table, string key, Row row)
        {
            row["sys_id"] = Stable(table, key);
            Stamp(row, "system", true);
            Tables[table].Add(row);
            Console.WriteLine($"ServiceNow: {table} '{key}' sys_id={row["sys_id"]}");
        }

        /// <summary>
        /// All occurrences of --name value (or --name=value); else SERVICENOW_NAME split at ';';
        /// else the defaults.
        /// </summary>
        static List<string> Option(string name, params string[] defaults) => StandIn.Option("SERVICENOW_", name, defaults);

        static async Task<IResult> Token(HttpContext c)
        {
            var form = await StandIn.ReadFormAsync(c);
            string F(string key) => form.TryGetValue(key, out var v) ? v : null;
            string clientId = F("client_id"), secret = F("client_secret"), auth = c.Request.Headers.Authorization;
            if (clientId == null && auth != null && auth.StartsWith("Basic "))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':', 2);
                (clientId, secret) = (pair[0], pair.Length > 1 ? pair[1] : null);
            }

            lock (Gate)
            {
                // ServiceNow answers every refused grant alike; the client reads it as an expired token.
                var denied = Json(new JsonObject { ["error_description"] = "access_denied", ["error"] = "server_error" }, 401);
                if (clientId == null || !Clients.TryGetValue(clientId, out var client) || client.Secret != secret)
                    return denied;

                string user, refresh = null;
                switch (F("grant_type"))
                {
                    case "password":
                        user = F("username");
                        if (user == null || !Users.TryGetValue(user, out var u) || u.Password != F("password"))
                            return denied;
                        RefreshTokens[refresh = NewId()] = (user, clientId);
                        break;
                    case "refresh_token":
                        refresh = F("refresh_token");
                        if (refresh == null || !RefreshTokens.TryGetValue(refresh, out var r) || r.Client != clientId)
                            return denied;
                        user = r.User;
                        break;
                    case "client_credentials":
                        user = client.User;
                        break;
                    default:
                        return Json(new JsonObject { ["error"] = "unsupported_grant_type", ["error_description"] = "Unsupported grant type: " + F("grant_type") }, 400);
                }

                var access = NewId();
                AccessTokens[access] = (user, DateTime.UtcNow + _tokenLifetime);
                var reply = new JsonObject { ["access_token"] = access, ["scope"] = "useraccount", ["token_type"] = "Bearer", ["expires_in"] = (int)_tokenLifetime.TotalSeconds - 1 };
                if (refresh != null)
                    reply["refresh_token"] = refresh;
                return Json(reply);
            }
        }

        /// <summary>
        /// Checks the caller (a Bearer access token, or Basic user:password) and the table, then runs
        /// the handler under the one lock that guards all data.
        /// </summary>
        static IResult Api(HttpContext c, string table, Func<string, List<Row>, IResult> handle)
        {
            lock (Gate)
            {
                string auth = c.Request.Headers.Authorization, user = null;
                if (auth != null && auth.StartsWith("Bearer ") && AccessTokens.TryGetValue(auth.Substring(7), out var token) && token.Expires > DateTime.UtcNow)
                    user = token.User;
                else if (auth != null && auth.StartsWith("Basic "))
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':', 2);
                    if (pair.Length == 2 && Users.TryGetValue(pair[0], out var u) && u.Password == pair[1])
                        user = pair[0];
                }

                if (user == null)
                    return Error(401, "User Not Authenticated", "Required to provide Auth information");
                if (!Users[user].Roles.Contains("admin") && !Users[user].Roles.Contains("snc_platform_rest_api_access"))
                    return Error(403, "User Not Authorized", "Failed API level ACL Validation");
                if (!Tables.TryGetValue(table, out var rows))
                    return Error(400, "Invalid table " + table, null);

                try
                {
                    return handle(user, rows);
                }
                catch (FormatException e)
                {
                    return Error(400, e.Message, null);
                }
            }
        }

        static IResult List(HttpContext c, string table, List<Row> rows)
        {
            var q = c.Request.Query;
            var terms = q["sysparm_query"].ToString().Split('^', StringSplitOptions.RemoveEmptyEntries).ToList();
            // A plain field=value parameter filters as a query term does.
            terms.AddRange(q.Where(p => !p.Key.StartsWith("sysparm_")).Select(p => p.Key + "=" + p.Value));

            var matched = Query(rows, terms);
            var offset = int.TryParse(q["sysparm_offset"], out var o) ? o : 0;
            var limit = int.TryParse(q["sysparm_limit"], out var l) ? l : 10000;
            c.Response.Headers["X-Total-Count"] = matched.Count.ToString();
            return Json(new JsonObject { ["result"] = new JsonArray(matched.Skip(offset).Take(limit).Select(r => (JsonNode)Render(c, table, r)).ToArray()) });
        }

        /// <summary>
        /// Terms are ANDed; a term starting with "OR" joins the term before it. Field names are
        /// lower case, so an upper-case start tells an operator keyword from a field.
        /// </summary>
        static List<Row> Query(List<Row> rows, List<string> terms)
        {
            var and = new List<List<Func<Row, bool>>>();
            var order = new List<(string Field, bool Descending)>();
            foreach (var term in terms)
            {
                if (term.StartsWith("ORDERBYDESC"))
                    order.Add((term.Substring(11), true));
                else if (term.StartsWith("ORDERBY"))
                    order.Add((term.Substring(7), false));
                else if (term.StartsWith("OR") && and.Count > 0)
                    and[and.Count - 1].Add(Predicate(term.Substring(2)));
                else
                    and.Add(new List<Func<Row, bool>> { Predicate(term) });
            }

            IEnumerable<Row> result = rows.Where(r => and.All(any => any.Any(p => p(r))));
            foreach (var (field, descending) in order.AsEnumerable().Reverse())
                result = descending ? result.OrderByDescending(r => Get(r, field), StringComparer.OrdinalIgnoreCase) : result.OrderBy(r => Get(r, field), StringComparer.OrdinalIgnoreCase);
            return result.ToList();
        }

        static Func<Row, bool> Predicate(string term)
        {
            var m = Condition.Match(term);
            if (!m.Success)
                throw new FormatException("Unsupported query term: " + term);

            string f = m.Groups["f"].Value, v = m.Groups["v"].Value;
            var list = v.Split(',');
            const StringComparison ic = StringComparison.OrdinalIgnoreCase;
            return m.Groups["op"].Value switch
            {
                "=" => r => string.Equals(Get(r, f), v, ic),
                "!=" => r => !string.Equals(Get(r, f), v, ic),
                "LIKE" => r => Get(r, f).Contains(v, ic),
                "NOT LIKE" => r => !Get(r, f).Contains(v, ic),
                "STARTSWITH" => r => Get(r, f).StartsWith(v, ic),
                "ENDSWITH" => r => Get(r, f).EndsWith(v, ic),
                "IN" => r => list.Contains(Get(r, f), StringComparer.OrdinalIgnoreCase),
                "NOT IN" => r => !list.Contains(Get(r, f), StringComparer.OrdinalIgnoreCase),
                "ISEMPTY" => r => Get(r, f) == "",
                _ => r => Get(r, f) != ""
            };
        }

        /// <summary>
        /// Renders the sysparm_fields (or all fields); a reference is {link, value} unless
        /// sysparm_exclude_reference_link=true, and an empty one is then left out.
        /// </summary>
        static JsonObject Render(HttpContext c, string table, Row row)
        {
            var q = c.Request.Query;
            var fields = q["sysparm_fields"].ToString() is { Length: > 0 } s ? s.Split(',') : row.Keys.ToArray();
            var links = !string.Equals(q["sysparm_exclude_reference_link"], "true", StringComparison.OrdinalIgnoreCase);
            var o = new JsonObject();
            foreach (var f in fields)
            {
                var v = Get(row, f);
                if (links && References[table].TryGetValue(f, out var target))
                {
                    if (v != "")
                        o[f] = new JsonObject { ["link"] = $"{c.Request.Scheme}://{c.Request.Host}/api/now/table/{(target[0] == '@' ? Get(row, target.Substring(1)) : target)}/{v}", ["value"] = v };
                }
                else
                    o[f] = v;
            }
            return o;
        }

        static IResult One(HttpContext c, string table, Row row)
        {
            return row == null ? NotFound() : Json(new JsonObject { ["result"] = Render(c, table, row) });
        }

        static IResult Insert(HttpContext c, string table, string user, JsonObject body)
        {
            var row = new Row();
            Assign(row, body);
            Stamp(row, user, true);
            Rules(table, row, null);
            Tables[table].Add(row);
            return Json(new JsonObject { ["result"] = Render(c, table, row) }, 201);
        }

        static IResult Update(HttpContext c, string table, string user, Row row, JsonObject body)
        {
            if (row == null)
                return NotFound();
            var before = new Row(row);
            Assign(row, body);
            Stamp(row, user, false);
            Rules(table, row, before);
            return Json(new JsonObject { ["result"] = Render(c, table, row) });
        }

        /// <summary>
        /// Removes the record and its attachments; a deleted latest version hands "latest" to the
        /// newest version left of that article.
        /// </summary>
        static IResult Delete(string table, Row row)
        {
            if (row == null)
                return NotFound();
            Tables[table].Remove(row);
            if (table == "sys_attachment")
                Files.Remove(row["sys_id"]);
            foreach (var a in Tables["sys_attachment"].Where(a => a["table_name"] == table && a["table_sys_id"] == row["sys_id"]).ToList())
                Delete("sys_attachment", a);
            if (table == "kb_knowledge" && Get(row, "latest") == "true" && Tables[table].LastOrDefault(r => Get(r, "article_id") == Get(row, "article_id")) is Row newest)
                newest["latest"] = "true";
            return Results.NoContent();
        }

        /// <summary>
        /// What the platform's business rules fill in: article numbers, versions and states.
        /// </summary>
        static void Rules(string table, Row row, Row before)
        {
            if (table != "kb_knowledge")
                return;
            if (before == null)
            {
                row["number"] = $"KB{_nextNumber++:D7}";
                row["article_id"] = row["sys_id"];
                row["latest"] = "true";
                row.TryAdd("workflow_state", "draft");
                row.TryAdd("language", "en");
                row.TryAdd("active", "true");
            }
            if (Get(row, "workflow_state") == "published" && Get(before, "workflow_state") != "published")
            {
                row["published"] = DateTime.UtcNow.ToString("yyyy-MM-dd");
                foreach (var other in Tables[table].Where(r => r != row && Get(r, "article_id") == row["article_id"] && Get(r, "workflow_state") == "published"))
                    other["workflow_state"] = "outdated";
            }
        }

        static IResult Upload(HttpContext c, string user, byte[] content)
        {
            var q = c.Request.Query;
            string table = q["table_name"], tableSysId = q["table_sys_id"], name = q["file_name"];
            if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(tableSysId) || string.IsNullOrEmpty(name))
                return Error(400, "Failed to create the attachment", "table_name, table_sys_id and file_name are required");
            var extension = Path.GetExtension(name).TrimStart('.');
            if (_allowedTypes.Length > 0 && !_allowedTypes.Contains(extension, StringComparer.OrdinalIgnoreCase))
                return Error(400, "Invalid file type: " + extension, null);

            var row = new Row
            {
                ["table_name"] = table, ["table_sys_id"] = tableSysId, ["file_name"] = name,
                ["content_type"] = c.Request.ContentType ?? "application/octet-stream", ["compressed"] = "false",
                ["size_bytes"] = content.Length.ToString(), ["size_compressed"] = content.Length.ToString()
            };
            Stamp(row, user, true);
            row["download_link"] = $"{c.Request.Scheme}://{c.Request.Host}/api/now/attachment/{row["sys_id"]}/file";
            Tables["sys_attachment"].Add(row);
            Files[row["sys_id"]] = content;
            return Json(new JsonObject { ["result"] = Render(c, "sys_attachment", row) }, 201);
        }

        /// <summary>
        /// The scripted API: status reports the plug-in and feature, checkout makes a draft version of
        /// the latest published article, recall takes an article in review back to draft.
        /// </summary>
        static IResult Scripted(string user, List<Row> articles, string baseUri, string operation, string id)
        {
            if (!Tables["sys_ws_definition"].Any(r => Get(r, "base_uri") == baseUri))
                return Error(400, "Requested URI does not represent any resource", null);
            if (operation == "status")
                return Json(new JsonObject { ["result"] = new JsonObject { ["plugin_active"] = _versioning == "plugin-inactive" ? "inactive" : "active", ["feature_enabled"] = _versioning == "feature-disabled" ? "false" : "true" } });

            var row = Find(articles, id);
            if (row == null)
                return NotFound();
            if (operation == "checkout")
            {
                if (Get(row, "latest") != "true" || Get(row, "workflow_state") != "published")
                    return Error(400, "Article cannot be checked out", "Only the latest published version can be checked out");
                var draft = new Row(row.Where(p => !p.Key.StartsWith("sys_")).ToDictionary(p => p.Key, p => p.Value));
                Stamp(draft, user, true);
                draft["workflow_state"] = "draft";
                row["latest"] = "false";
                articles.Add(draft);
                row = draft;
            }
            else if (operation == "recall")
            {
                if (Get(row, "workflow_state") != "review")
                    return Error(400, "Article cannot be recalled", "Only an article in review can be recalled");
                row["workflow_state"] = "draft";
                Stamp(row, user, false);
            }
            else
                return Error(400, "Requested URI does not represent any resource", null);
            return Json(new JsonObject { ["result"] = new JsonObject { ["sys_id"] = row["sys_id"] } });
        }

        static void Assign(Row row, JsonObject body)
        {
            // System fields are the platform's; a reference may come as {value} or as plain text.
            foreach (var (key, value) in body)
            {
                if (key.StartsWith("sys_"))
                    continue;
                var node = value is JsonObject o ? o["value"] : value;
                row[key] = node == null ? "" : node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
            }
        }

        static void Stamp(Row row, string user, bool created)
        {
            var now = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
            if (created)
            {
                row.TryAdd("sys_id", NewId());
                row["sys_created_on"] = now;
                row["sys_created_by"] = user;
            }
            row["sys_updated_on"] = now;
            row["sys_updated_by"] = user;
            row["sys_mod_count"] = created ? "0" : (int.Parse(Get(row, "sys_mod_count") is { Length: > 0 } n ? n : "0") + 1).ToString();
        }

        static Row Find(List<Row> rows, string id) => rows.FirstOrDefault(r => r["sys_id"] == id);

        static string Get(Row row, string field) => row != null && row.TryGetValue(field, out var v) ? v ?? "" : "";

        static string NewId() => Guid.NewGuid().ToString("N");

        static string Stable(string table, string key) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(table + "/" + key))).ToLowerInvariant();

        static IResult NotFound() => Error(404, "No Record found", "Record doesn't exist or ACL restricts the record retrieval");

        static IResult BadJson() => Error(400, "Exception while reading request", "The payload is not valid JSON.");

        static IResult Error(int status, string message, string detail) =>
            Json(new JsonObject { ["error"] = new JsonObject { ["message"] = message, ["detail"] = detail }, ["status"] = "failure" }, status);

        static IResult Json(JsonNode node, int status = 200) => Results.Text(node.ToJsonString(), "application/json", Encoding.UTF8, status);
    }
}
