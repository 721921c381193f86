// Stands in for the Syndicate document-distribution service (https://<host>) as
// 038_TELTATROMitaFen calls it: the login context and basic sign-in (/api/v3/authenticate), the
// web sign-in pages (/login, /login/success, /login/logout; the token comes back as a cookie named
// after the context), the OAuth client-credentials token (/api/v1/oauth2/token), folders (paged,
// subfolders, details), the documents of a folder, the uploads to a folder (a new document) and to
// a document (a new version), and document versions. Everything is held in memory, uploads too.
//
// Start (HTTPS with the fixed certificate localhost.pfx, like the ServiceNow stand-in):
//   dotnet run --project stubs/Servers -- syndicate --urls https://127.0.0.1:8444 [options]
// Clients reach it as https://localhost:8444.
// Options (each may be repeated):
//   --user name:password      a user (default admin:password)
//   --client id:secret        an OAuth client (default stand-in:stand-in-secret)
//   --folder Path/To/Folder   a folder below the root "Documents" with its parents (default
//                             Manuals/Guides, Manuals/Reference, Training)
//   --context name            the context name: session header and cookie (default syndicate-session)
// API calls carry the session token as the header named by the context, or "Authorization:
// Bearer <token>"; without one they are answered 401. GET /api/v3/documentVersions/{id} also
// returns the version's "metadata" (the outline sent with its upload) and "size".

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Stubs.Servers
{
    public static class Syndicate
    {
        class Folder { public int Id, ParentId; public string Name; }
        class Document { public int Id, FolderId; public string Name, Description; public List<Version> Versions = new List<Version>(); }
        class Version { public int Id, DocumentId; public string FileName, Description, Metadata; public byte[] Content; public DateTime Created; }

        static readonly object Gate = new object();
        static readonly List<Folder> Folders = new List<Folder>();
        static readonly List<Document> Documents = new List<Document>();
        static readonly Dictionary<string, string> Users = new Dictionary<string, string>();
        static readonly Dictionary<string, string> Clients = new Dictionary<string, string>();
        static readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();
        static string _context;
        static int _nextId = 100;

        public static void Map(WebApplication app)
        {
            Seed();

            app.MapGet("/api/v3/authenticate", (HttpContext c) => Results.Json(new { name = _context, loginUrl = $"https://{c.Request.Host}/login" }));
            app.MapPost("/api/v3/authenticate", async (HttpContext c) =>
            {
                var body = JsonNode.Parse(await new StreamReader(c.Request.Body).ReadToEndAsync());
                var token = SignIn((string)body?["username"], (string)body?["password"]);
                return token == null ? Results.Json(new { message = "Invalid user name or password." }, statusCode: 401) : Results.Json(new { name = _context, value = token });
            });
            app.MapPost("/api/v1/oauth2/token", async (HttpContext c) =>
            {
                var form = await c.Request.ReadFormAsync();
                if (form["grant_type"] != "client_credentials")
                    return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
                string id = form["client_id"], secret = form["client_secret"];
                if (id == null || !Clients.TryGetValue(id, out var known) || known != secret)
                    return Results.Json(new { error = "invalid_client", error_description = "Client authentication failed." }, statusCode: 401);
                return Results.Json(new { access_token = Issue("client:" + id), token_type = "Bearer", expires_in = 3600 });
            });

            app.MapGet("/login", () => LoginPage(null));
            app.MapPost("/login", async (HttpContext c) =>
            {
                var form = await c.Request.ReadFormAsync();
                var token = SignIn(form["username"], form["password"]);
                if (token == null)
                    return LoginPage("Invalid user name or password.");
                c.Response.Cookies.Append(_context, token, new CookieOptions { Secure = true, HttpOnly = true, Path = "/" });
                return Results.Redirect("/login/success");
            });
            app.MapGet("/login/success", () => Results.Content("<html><body><p>You are signed in.</p></body></html>", "text/html"));
            app.MapGet("/login/logout", (HttpContext c) =>
            {
                lock (Gate)
                {
                    if (c.Request.Cookies.TryGetValue(_context, out var token))
                        Tokens.Remove(token);
                }
                c.Response.Cookies.Delete(_context);
                return Results.Content("<html><body><p>You are signed out.</p></body></html>", "text/html");
            });

            app.MapGet("/api/v3/folders", (HttpContext c) => Api(c, () =>
            {
                int max = Number(c, "max", 1000), offset = Number(c, "offset", 0);
                return Results.Json(Folders.OrderBy(f => f.Id).Skip(offset).Take(max).Select(FolderJson).ToList());
            }));
            app.MapGet("/api/v3/folders/{id}", (HttpContext c, string id) => Api(c, () =>
                FindFolder(id) is Folder folder ? Results.Json(FolderJson(folder)) : NotFound("folder", id)));
            app.MapGet("/api/v3/folders/{id}/subfolders", (HttpContext c, string id) => Api(c, () =>
                FindFolder(id) is Folder folder
                    ? Results.Json(Folders.Where(f => f.ParentId == folder.Id && Matches(f.Name, c)).OrderBy(f => f.Name).Take(Number(c, "max", 999)).Select(FolderJson).ToList())
                    : NotFound("folder", id)));
            app.MapGet("/api/v3/folders/{id}/documents", (HttpContext c, string id) => Api(c, () =>
            {
                if (!(FindFolder(id) is Folder folder))
                    return NotFound("folder", id);
                var documents = Documents.Where(d => d.FolderId == folder.Id && Matches(d.Name, c));
                Func<Document, object> key = c.Request.Query["orderBy"] == "name" ? d => d.Name : d => d.Id;
                documents = c.Request.Query["orderDirection"] == "desc" ? documents.OrderByDescending(key) : documents.OrderBy(key);
                return Results.Json(documents.Take(Number(c, "max", 999)).Select(DocumentJson).ToList());
            }));

            app.MapPost("/api/v3/upload/toFolder/{id}", async (HttpContext c, string id) =>
            {
                var form = await c.Request.ReadFormAsync();
                return Api(c, () => FindFolder(id) is Folder folder ? Upload(form, folder, null) : NotFound("folder", id));
            });
            app.MapPost("/api/v3/upload/toDocument/{id}", async (HttpContext c, string id) =>
            {
                var form = await c.Request.ReadFormAsync();
                return Api(c, () => Documents.FirstOrDefault(d => d.Id.ToString() == id) is Document document
                    ? Upload(form, Folders.First(f => f.Id == document.FolderId), document)
                    : NotFound("document", id));
            });
            app.MapGet("/api/v3/documentVersions/{id}", (HttpContext c, string id) => Api(c, () =>
                FindVersion(id) is Version version ? Results.Json(VersionJson(version, true)) : NotFound("document version", id)));
            app.MapPut("/api/v3/documentVersions/{id}", async (HttpContext c, string id) =>
            {
                var body = JsonNode.Parse(await new StreamReader(c.Request.Body).ReadToEndAsync());
                return Api(c, () =>
                {
                    if (!(FindVersion(id) is Version version))
                        return NotFound("document version", id);
                    if (body?["description"] is JsonNode description)
                        version.Description = (string)description;
                    return Results.Json(VersionJson(version, false));
                });
            });
        }

        static void Seed()
        {
            _context = Option("context", "syndicate-session")[0];
            foreach (var spec in Option("user", "admin:password"))
                Users[spec.Split(':')[0]] = spec.Split(':', 2)[1];
            foreach (var spec in Option("client", "stand-in:stand-in-secret"))
                Clients[spec.Split(':')[0]] = spec.Split(':', 2)[1];
            Folders.Add(new Folder { Id = 1, ParentId = 0, Name = "Documents" });
            foreach (var path in Option("folder", "Manuals/Guides", "Manuals/Reference", "Training"))
            {
                var parent = Folders[0];
                foreach (var name in path.Split('/'))
                {
                    var folder = Folders.FirstOrDefault(f => f.ParentId == parent.Id && f.Name == name);
                    if (folder == null)
                        Folders.Add(folder = new Folder { Id = _nextId++, ParentId = parent.Id, Name = name });
                    parent = folder;
                }
            }
            Console.WriteLine($"Syndicate: {Folders.Count} folders, context {_context}");
        }

        static List<string> Option(string name, params string[] defaults) => StandIn.Option(null, name, defaults);

        /// <summary>
        /// A new session token for the user; null when the password is wrong.
        /// </summary>
        static string SignIn(string user, string password)
        {
            return user != null && Users.TryGetValue(user, out var known) && known == password ? Issue(user) : null;
        }

        static string Issue(string user)
        {
            var token = Guid.NewGuid().ToString("N");
            lock (Gate)
                Tokens[token] = user;
            return token;
        }

        /// <summary>
        /// Runs the call for a signed-in caller (session header or bearer token), else 401.
        /// </summary>
        static IResult Api(HttpContext c, Func<IResult> call)
        {
            string token = c.Request.Headers[_context];
            string auth = c.Request.Headers.Authorization;
            if (string.IsNullOrEmpty(token) && auth != null && auth.StartsWith("Bearer "))
                token = auth.Substring(7);
            lock (Gate)
            {
                if (string.IsNullOrEmpty(token) || !Tokens.ContainsKey(token))
                    return Results.Json(new { message = "Not signed in." }, statusCode: 401);
                return call();
            }
        }

        /// <summary>
        /// Keeps the uploaded file as a new document of the folder (named by the outline's title,
        /// else the file's name) or as a new version of the document.
        /// </summary>
        static IResult Upload(IFormCollection form, Folder folder, Document document)
        {
            var file = form.Files.GetFile("file");
            if (file == null)
                return Results.Json(new { documents = new int[0], errors = new[] { new { name = "file", details = "No file was uploaded." } } });
            string metadata = form["metadata"];
            var properties = metadata == null ? null : JsonNode.Parse(metadata)?["document_properties"];
            if (document == null)
            {
                document = new Document { Id = _nextId++, FolderId = folder.Id, Name = (string)properties?["title"] ?? Path.GetFileNameWithoutExtension(file.FileName) };
                Documents.Add(document);
            }
            document.Description = (string)properties?["description"] ?? document.Description;
            var content = new MemoryStream();
            file.CopyTo(content);
            var version = new Version { Id = _nextId++, DocumentId = document.Id, FileName = file.FileName, Description = document.Description, Metadata = metadata, Content = content.ToArray(), Created = DateTime.UtcNow };
            document.Versions.Add(version);
            return Results.Json(new { fileName = file.FileName, folderId = folder.Id, documentName = document.Name, documents = new[] { document.Id }, documentVersions = new[] { version.Id }, errors = new object[0] });
        }

        static Folder FindFolder(string id) => id == "root" ? Folders[0] : Folders.FirstOrDefault(f => f.Id.ToString() == id);

        static Version FindVersion(string id) => Documents.SelectMany(d => d.Versions).FirstOrDefault(v => v.Id.ToString() == id);

        static bool Matches(string name, HttpContext c)
        {
            string filter = c.Request.Query["filterText"];
            return string.IsNullOrEmpty(filter) || name.Contains(filter, StringComparison.OrdinalIgnoreCase);
        }

        static int Number(HttpContext c, string name, int fallback) => int.TryParse(c.Request.Query[name], out var n) ? n : fallback;

        static object FolderJson(Folder f) => new
        {
            @class = "folder", id = f.Id, name = f.Name, parentId = f.ParentId, accessLevel = 4,
            numberOfSubfolders = Folders.Count(s => s.ParentId == f.Id), numberOfDocuments = Documents.Count(d => d.FolderId == f.Id)
        };

        static object DocumentJson(Document d) => new
        {
            @class = "document", id = d.Id, name = d.Name, folderId = d.FolderId, description = d.Description, accessLevel = 4,
            latestVersion = d.Versions.Count == 0 ? null : VersionJson(d.Versions.Last(), false)
        };

        static object VersionJson(Version v, bool details) => new
        {
            @class = "documentVersion", id = v.Id, documentId = v.DocumentId, fileName = v.FileName, description = v.Description,
            latest = Documents.First(d => d.Id == v.DocumentId).Versions.Last() == v, dateCreated = v.Created.ToString("o"),
            metadata = details ? v.Metadata : null, size = details ? v.Content.Length : (int?)null
        };

        static IResult NotFound(string what, string id) => Results.Json(new { message = $"No {what} {id}." }, statusCode: 404);

        static IResult LoginPage(string error) => Results.Content(
            "<html><body>" + (error == null ? "" : $"<p class=\"error\">{WebUtility.HtmlEncode(error)}</p>") +
            "<form method=\"post\" action=\"/login\"><input name=\"username\"/><input name=\"password\" type=\"password\"/><button>Sign in</button></form></body></html>",
            "text/html", statusCode: error == null ? 200 : 401);
    }
}
