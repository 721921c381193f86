// Stands in for an Elasticsearch 7.10.2 server (with the ingest-attachment and analysis-kuromoji
// plugins) as NEST 7.17.5 talks to it for 020_TELTATROElasticPcl and 002_WebContentServices: only
// the REST endpoints that code sends. Indices, documents and ingest pipelines live in memory.
// Matching is lower-cased word matching over the queried fields, scored by how often the words
// occur times the boosts. A sub-field reads its base field (title.lang → title, file.content.ngram →
// file.content): .ngram matches inside words (3 letters or more), .edgengram at word starts, the
// others whole words; fuzziness allows that many edits (AUTO: 0, 1 or 2 by word length).
// Not done: stemming, stop words, synonyms, shingles; relevance is not BM25.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

namespace Stubs.Servers
{
    /// <summary>
    /// Serves every request through HandleAsync, which takes the path from the raw request target
    /// and reads the body, fetches any remote reindex source first, then runs Route under one lock.
    /// Because of that lock, the indices, the pipelines and the sequence counter change one request
    /// at a time. Route dispatches on the path segments to the index, document, bulk, search,
    /// by-query and reindex handlers, and each of these throws EsError on failure. HandleAsync
    /// turns an EsError, or another exception as a 400 or 500, into an Elasticsearch-shaped error
    /// body with that status. Queries are scored by the recursive Eval, which gives null for a
    /// document that does not match; search, by-query, reindex and phrase-suggest collation all
    /// share it.
    /// </summary>
    public sealed class Elasticsearch
    {
        sealed class Index
        {
            public string Name;
            public JsonObject Mappings = new JsonObject(), Settings;
            public bool Closed;
            public readonly Dictionary<string, Doc> Docs = new Dictionary<string, Doc>();
        }

        sealed class Doc
        {
            public string Id, Type = "_doc", Routing;
            public JsonObject Source;
            public long Version, SeqNo;
        }

        record Hit(string Index, string Type, string Id, string Routing, JsonObject Source);

        sealed class EsError : Exception
        {
            public readonly int Status;
            public readonly string Type, Index;

            public EsError(int status, string type, string reason, string index = null) : base(reason) => (Status, Type, Index) = (status, type, index);
        }

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        // Like the standard tokenizer: runs of letters and digits, one token per ideograph or hiragana.
        static readonly Regex Word = new Regex(@"[\p{IsCJKUnifiedIdeographs}\p{IsHiragana}]|[\w-[\p{IsCJKUnifiedIdeographs}\p{IsHiragana}]]+");
        static readonly string[] Suffixes = { "lang", "ngram", "edgengram", "reverse", "shingle", "keyword" };
        static readonly HttpClient Http = new HttpClient();

        readonly object _gate = new object();
        readonly Dictionary<string, Index> _indices = new Dictionary<string, Index>();
        readonly Dictionary<string, JsonNode> _pipelines = new Dictionary<string, JsonNode>();
        /// <summary>
        /// One counter serves every index, so sequence numbers keep rising across indices and a new
        /// index need not start at 0, unlike Elasticsearch, where each shard numbers its own
        /// operations from 0.
        /// </summary>
        long _seqNo;

        public static void Map(WebApplication app) => app.Run(new Elasticsearch().HandleAsync);

        async Task HandleAsync(HttpContext context)
        {
            HttpRequest request = context.Request;
            string target = context.Features.Get<IHttpRequestFeature>().RawTarget.Split('?')[0];
            string[] path = target.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            string body = await new StreamReader(request.Body).ReadToEndAsync();
            // The cat APIs answer JSON for ?format=json or for an Accept header that asks for it.
            Func<string, string> query = key => request.Query[key].FirstOrDefault() ?? (key == "format" && request.Headers.Accept.ToString().Contains("json") ? "json" : null);
            (int status, JsonNode result) answer;
            try
            {
                // A remote reindex source is read before taking the lock, as it may be this server.
                JsonArray remote = path.Length == 1 && path[0] == "_reindex" ? await FetchRemoteAsync(Parse(body)) : null;
                lock (_gate)
                {
                    answer = Route(request.Method, path, query, body, remote);
                }
            }
            catch (EsError e)
            {
                answer = (e.Status, Error(e));
            }
            catch (Exception e)
            {
                // Unreadable JSON or a query of the wrong shape is the caller's fault; anything else is this server's.
                int status = e is JsonException or FormatException or InvalidOperationException or KeyNotFoundException ? 400 : 500;
                answer = (status, Error(new EsError(status, e is JsonException ? "parse_exception" : status == 400 ? "illegal_argument_exception" : "exception", e.Message)));
            }

            context.Response.StatusCode = answer.status;
            context.Response.Headers["X-elastic-product"] = "Elasticsearch";
            if (request.Method == "HEAD" || answer.result == null)
                return;
            context.Response.ContentType = answer.result is JsonValue ? "text/plain; charset=UTF-8" : "application/json; charset=UTF-8";
            await context.Response.WriteAsync(answer.result is JsonValue text ? text.ToString() : answer.result.ToJsonString(Json));
        }

        (int, JsonNode) Route(string method, string[] path, Func<string, string> query, string body, JsonArray remote)
        {
            if (path.Length == 0)
                return (200, Info());
            if (path[0] == "_cat" && path.Length == 2 && path[1] == "plugins")
                return (200, CatPlugins(query("format")));
            if (path[0] == "_ingest" && path.Length == 3 && path[1] == "pipeline" && method == "PUT")
                return (200, PutPipeline(path[2], Parse(body)));
            if (path[0] == "_reindex")
                return (200, Reindex(Parse(body), remote));
            if (path[0].StartsWith('_') && path[0] != "_all")
                path = path.Prepend("_all").ToArray();

            string index = path[0], field = path.Length == 4 && path[2] == "field" ? path[3] : null;
            switch (path.Length > 1 ? path[1] : null)
            {
                case null:
                    return IndexApi(method, index, Parse(body));
                case "_bulk":
                    return (200, Bulk(index, body, query));
                case "_search":
                    return (200, Search(index, Parse(body) as JsonObject ?? new JsonObject(), query("typed_keys") == "true"));
                case "_analyze":
                    return (200, Analyze(index, Parse(body)));
                // Documents are searchable as soon as they are written, so a refresh here only
                // answers, whereas Elasticsearch shows newly indexed documents to search only
                // after a periodic or requested refresh.
                case "_refresh":
                    return (200, new JsonObject { ["_shards"] = Shards(Resolve(index).Count) });
                case "_open":
                case "_close":
                    Resolve(index).ForEach(ix => ix.Closed = path[1] == "_close");
                    return (200, new JsonObject { ["acknowledged"] = true, ["shards_acknowledged"] = true });
                case "_settings" when method == "GET":
                    return (200, PerIndex(index, ix => new JsonObject { ["settings"] = ix.Settings.DeepClone() }));
                // Any setting is merged into an existing index here, open or closed, whereas
                // Elasticsearch refuses to change number_of_shards on an existing index and
                // analysis settings on an open one.
                case "_settings":
                    Resolve(index).ForEach(ix => Merge(ix.Settings, NormalizeSettings(Parse(body) as JsonObject)));
                    return (200, Ack());
                case "_mapping" when method == "GET":
                    return (200, PerIndex(index, ix => new JsonObject { ["mappings"] = field == null ? ix.Mappings.DeepClone() : FieldMappings(ix, field) }));
                // Mappings are merged key by key, so a mapped field's type can be replaced here,
                // whereas Elasticsearch rejects a change to the type of an existing field.
                case "_mapping":
                    Resolve(index).ForEach(ix => Merge(ix.Mappings, Parse(body) as JsonObject));
                    return (200, Ack());
                case "_update_by_query":
                case "_delete_by_query":
                    return (200, ByQuery(index, Parse(body), path[1] == "_delete_by_query"));
                default:
                    return DocApi(method, index, path[1], path.Length > 2 ? path[2] : null, Parse(body), query);
            }
        }

        #region Indices

        Index Create(string name)
        {
            var settings = new JsonObject { ["creation_date"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(), ["number_of_shards"] = "1", ["number_of_replicas"] = "1" };
            (settings["uuid"], settings["version"], settings["provided_name"]) = (NewId(), new JsonObject { ["created"] = "7100299" }, name);
            return _indices[name] = new Index { Name = name, Settings = new JsonObject { ["index"] = settings } };
        }

        (int, JsonNode) IndexApi(string method, string name, JsonNode body)
        {
            switch (method)
            {
                case "HEAD":
                    Resolve(name);
                    return (200, null);
                case "GET":
                    return (200, PerIndex(name, ix => new JsonObject { ["aliases"] = new JsonObject(), ["mappings"] = ix.Mappings.DeepClone(), ["settings"] = ix.Settings.DeepClone() }));
                case "DELETE":
                    Resolve(name).ForEach(ix => _indices.Remove(ix.Name));
                    return (200, Ack());
            }
            if (_indices.TryGetValue(name, out Index existing))
                throw new EsError(400, "resource_already_exists_exception", $"index [{name}/{existing.Settings["index"]["uuid"]}] already exists", name);
            Index created = Create(name);
            Merge(created.Mappings, body?["mappings"] as JsonObject);
            Merge(created.Settings, NormalizeSettings(body?["settings"] as JsonObject));
            return (200, new JsonObject { ["acknowledged"] = true, ["shards_acknowledged"] = true, ["index"] = name });
        }

        /// <summary>Index names, comma lists, wildcards and _all; a missing concrete name is an error.</summary>
        List<Index> Resolve(string expression)
        {
            var result = new List<Index>();
            foreach (string part in expression.Split(','))
            {
                var pattern = new Regex("^" + Regex.Escape(part == "_all" ? "*" : part).Replace("\\*", ".*") + "$");
                if (!part.Contains('*') && part != "_all" && !_indices.ContainsKey(part))
                    throw new EsError(404, "index_not_found_exception", $"no such index [{part}]", part);
                result.AddRange(_indices.Values.Where(ix => pattern.IsMatch(ix.Name) && !result.Contains(ix)).OrderBy(ix => ix.Name, StringComparer.Ordinal));
            }
            return result;
        }

        static Index Open(Index index) => index.Closed ? throw new EsError(400, "index_closed_exception", "closed", index.Name) : index;

        JsonObject PerIndex(string expression, Func<Index, JsonObject> part) => new JsonObject(Resolve(expression).Select(ix => KeyValuePair.Create(ix.Name, (JsonNode)part(ix))));

        /// <summary>Settings as sent ("index.x": 1, "analysis": {...}) in the nested "index" form, values as strings.</summary>
        static JsonObject NormalizeSettings(JsonObject settings)
        {
            var nested = new JsonObject();
            foreach (var (key, value) in settings ?? new JsonObject())
            {
                string[] parts = (key == "index" || key.StartsWith("index.") ? key : "index." + key).Split('.');
                JsonObject at = nested;
                foreach (string part in parts[..^1])
                    at = (JsonObject)(at[part] ??= new JsonObject());
                Merge(at, new JsonObject { [parts[^1]] = Stringify(value) });
            }
            return nested;
        }

        static JsonNode Stringify(JsonNode node) =>
            node is JsonObject o ? new JsonObject(o.Select(p => KeyValuePair.Create(p.Key, Stringify(p.Value))))
            : node is JsonArray a ? new JsonArray(a.Select(Stringify).ToArray())
            : node == null ? null : JsonValue.Create(Str(node));

        static void Merge(JsonObject into, JsonObject from)
        {
            foreach (var (key, value) in from?.ToList() ?? new List<KeyValuePair<string, JsonNode>>())
            {
                if (value is JsonObject source && into[key] is JsonObject target)
                    Merge(target, source);
                else
                    into[key] = value?.DeepClone();
            }
        }

        static JsonObject FieldMappings(Index index, string fields)
        {
            var result = new JsonObject();
            foreach (string field in fields.Split(','))
            {
                JsonNode at = index.Mappings;
                foreach (string part in field.Split('.'))
                    at = at?["properties"]?[part] ?? at?["fields"]?[part];
                if (at != null)
                    result[field] = new JsonObject { ["full_name"] = field, ["mapping"] = new JsonObject { [field.Split('.')[^1]] = at.DeepClone() } };
            }
            return result;
        }

        #endregion

        #region Documents

        /// <summary>/{index}/_doc/{id}, /{index}/_create/{id}, and the typed /{index}/{type}/{id} that 5.x clients send.</summary>
        (int, JsonNode) DocApi(string method, string name, string type, string id, JsonNode body, Func<string, string> query)
        {
            if (type.StartsWith('_') && type != "_doc" && type != "_create")
                throw new EsError(400, "illegal_argument_exception", $"[{type}] is not supported");
            if (method == "DELETE")
                return Delete(name, id);
            if (method != "GET" && method != "HEAD")
                return Put(name, id, query("routing"), body as JsonObject, query("pipeline"), type == "_create" || query("op_type") == "create", type.StartsWith('_') ? "_doc" : type);

            Index index = Open(_indices.GetValueOrDefault(name) ?? throw NotFound(name));
            if (!index.Docs.TryGetValue(id ?? "", out Doc doc))
                return (404, new JsonObject { ["_index"] = name, ["_type"] = "_doc", ["_id"] = id, ["found"] = false });
            JsonObject found = Result(index, doc, null);
            found.Remove("result");
            found.Remove("_shards");
            found["found"] = true;
            found["_source"] = doc.Source.DeepClone();
            return (200, found);
        }

        (int, JsonObject) Put(string name, string id, string routing, JsonObject source, string pipeline, bool create, string type = "_doc")
        {
            // Indexing never adds to Mappings here, so GET _mapping shows only what was put
            // explicitly, whereas Elasticsearch's default dynamic mapping adds each new field it
            // sees in a document.
            Index index = Open(_indices.GetValueOrDefault(name) ?? Create(name));
            if (routing == null && index.Mappings["_routing"]?["required"]?.GetValue<bool>() == true)
                throw new EsError(400, "routing_missing_exception", $"routing is required for [{name}]/[_doc]/[{id}]", name);
            source = (JsonObject)(source ?? throw new EsError(400, "parse_exception", "request body is required")).DeepClone();
            if (pipeline != null && pipeline != "_none")
                RunPipeline(pipeline, source);
            id ??= NewId();
            bool exists = index.Docs.TryGetValue(id, out Doc old);
            if (exists && create)
                throw new EsError(409, "version_conflict_engine_exception", $"[{id}]: version conflict, document already exists", name);
            var doc = index.Docs[id] = new Doc { Id = id, Type = type, Routing = routing, Source = source, Version = (old?.Version ?? 0) + 1, SeqNo = _seqNo++ };
            return (exists ? 200 : 201, Result(index, doc, exists ? "updated" : "created"));
        }

        (int, JsonObject) Delete(string name, string id)
        {
            Index index = Open(_indices.GetValueOrDefault(name) ?? throw NotFound(name));
            if (!index.Docs.Remove(id, out Doc doc))
                return (404, Result(index, new Doc { Id = id, SeqNo = _seqNo++ }, "not_found"));
            doc.Version++;
            doc.SeqNo = _seqNo++;
            return (200, Result(index, doc, "deleted"));
        }

        static JsonObject Result(Index index, Doc doc, string result)
        {
            var json = new JsonObject { ["_index"] = index.Name, ["_type"] = "_doc", ["_id"] = doc.Id, ["_version"] = doc.Version, ["result"] = result, ["_shards"] = Shards(1), ["_seq_no"] = doc.SeqNo, ["_primary_term"] = 1 };
            if (doc.Routing != null)
                json["_routing"] = doc.Routing;
            return json;
        }

        JsonNode Bulk(string defaultIndex, string body, Func<string, string> query)
        {
            var watch = Stopwatch.StartNew();
            var items = new JsonArray();
            string[] lines = body.Split('\n').Where(line => line.Trim().Length > 0).ToArray();
            for (int i = 0; i < lines.Length; i++)
            {
                var (action, meta) = JsonNode.Parse(lines[i]).AsObject().First();
                string index = Str(meta["_index"]) ?? (defaultIndex != "_all" ? defaultIndex : throw new EsError(400, "action_request_validation_exception", "index is missing")), id = Str(meta["_id"]), routing = Str(meta["routing"] ?? meta["_routing"]) ?? query("routing");
                JsonObject source = action == "delete" ? null : JsonNode.Parse(lines[++i]) as JsonObject;
                (int status, JsonObject result) item;
                try
                {
                    // Only index, create and delete are carried out; an update line still has its
                    // source line consumed but gets this per-item error, whereas Elasticsearch
                    // performs bulk update actions.
                    item = action switch
                    {
                        "index" or "create" => Put(index, id, routing, source, Str(meta["pipeline"]) ?? query("pipeline"), action == "create"),
                        "delete" => Delete(index, id),
                        _ => throw new EsError(400, "illegal_argument_exception", $"bulk action [{action}] is not supported")
                    };
                }
                catch (EsError e)
                {
                    item = (e.Status, new JsonObject { ["_index"] = index, ["_type"] = "_doc", ["_id"] = id, ["error"] = ErrorCause(e) });
                }
                item.result["status"] = item.status;
                items.Add(new JsonObject { [action] = item.result });
            }
            bool errors = items.Any(item => item.AsObject().First().Value["error"] != null);
            return new JsonObject { ["took"] = watch.ElapsedMilliseconds, ["errors"] = errors, ["items"] = items };
        }

        JsonNode PutPipeline(string id, JsonNode body)
        {
            foreach (string kind in List(body?["processors"]).Select(step => step.AsObject().First().Key))
            {
                // Only the attachment and remove processors are accepted. Real processors such as
                // set or rename get the parse_exception here that Elasticsearch gives only for
                // names it does not know.
                if (kind != "attachment" && kind != "remove")
                    throw new EsError(400, "parse_exception", $"No processor type exists with name [{kind}]");
            }
            _pipelines[id] = body?.DeepClone() ?? throw new EsError(400, "parse_exception", "request body is required");
            return Ack();
        }

        /// <summary>The attachment processor puts the text of the base64 field under target_field; remove drops fields.</summary>
        void RunPipeline(string name, JsonObject source)
        {
            JsonNode pipeline = _pipelines.GetValueOrDefault(name) ?? throw new EsError(400, "illegal_argument_exception", $"pipeline with id [{name}] does not exist");
            foreach (JsonNode step in List(pipeline["processors"]))
            {
                var (kind, options) = step.AsObject().First();
                foreach (string field in List(options["field"]).Select(Str))
                {
                    if (source[field] == null && options["ignore_missing"]?.GetValue<bool>() == true)
                        continue;
                    if (source[field] == null)
                        throw new EsError(400, "illegal_argument_exception", $"field [{field}] not present as part of path [{field}]");
                    if (kind == "remove")
                        source.Remove(field);
                    else
                        source[Str(options["target_field"]) ?? "attachment"] = Attachment(Convert.FromBase64String(Str(source[field])), (int)Num(options["indexed_chars"], 100000));
                }
            }
        }

        /// <summary>Text of HTML/XML (tags dropped), plain text, and Office Open XML/OpenDocument files; other binaries give none.</summary>
        static JsonObject Attachment(byte[] bytes, int limit)
        {
            string type = "text/plain; charset=UTF-8", text = Encoding.UTF8.GetString(bytes), title = null;
            // Office Open XML and OpenDocument files are typed application/zip here, and a PDF
            // falls to the binary case with no text. The Tika parser behind Elasticsearch's
            // attachment processor reports the specific document type and extracts PDF text.
            if (bytes.Length > 1 && bytes[0] == 'P' && bytes[1] == 'K')
            {
                using var zip = new ZipArchive(new MemoryStream(bytes));
                type = "application/zip";
                text = string.Join("\n", zip.Entries.Where(e => Regex.IsMatch(e.FullName, @"^(word/document|ppt/slides/slide\d+|xl/sharedStrings|content)\.xml$"))
                    .Select(e => StripTags(new StreamReader(e.Open()).ReadToEnd())));
            }
            else if (bytes.Contains((byte)0))
            {
                (type, text) = ("application/octet-stream", "");
            }
            else if (Regex.IsMatch(text, @"^\W*<") && Regex.IsMatch(text, @"</\w+>"))
            {
                type = "text/html; charset=UTF-8";
                Match found = Regex.Match(text, @"<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                title = found.Success ? WebUtility.HtmlDecode(found.Groups[1].Value).Trim() : null;
                text = StripTags(Regex.Replace(text, @"<(head|script|style)\b.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase));
            }
            text = text.Trim();
            text = limit >= 0 && text.Length > limit ? text[..limit] : text;
            var result = new JsonObject { ["content_type"] = type, ["content"] = text, ["content_length"] = text.Length };
            if (!string.IsNullOrEmpty(title))
                result["title"] = title;
            return result;
        }

        static string StripTags(string markup)
        {
            string text = Regex.Replace(markup, @"<(/?(\w+:)?(p|div|br|li|h\d|tr|td|th|table|ul|ol|section|body))\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            return Regex.Replace(Regex.Replace(text, @"[ \t\r\f\v]+", " "), @"\s*\n\s*", "\n").Trim();
        }

        #endregion

        #region Search

        JsonNode Search(string expression, JsonObject body, bool typedKeys)
        {
            var watch = Stopwatch.StartNew();
            List<Index> indices = Resolve(expression).Select(Open).ToList();
            JsonNode query = body["query"] ?? MatchAll();
            var sorts = List(body["sort"]).Select(SortSpec).DefaultIfEmpty((field: "_score", descending: true)).ToList();
            bool scored = sorts.Any(s => s.field == "_score");

            var hits = (from ix in indices
                        from doc in ix.Docs.Values
                        let score = Eval(ix, doc, doc.Source, query)
                        where score >= Num(body["min_score"], double.MinValue)
                        select (ix, doc, score: score.Value)).ToList();
            var ordered = hits.OrderBy(h => h, Comparer<(Index ix, Doc doc, double score)>.Create((a, b) =>
            {
                foreach (var (field, descending) in sorts)
                {
                    JsonNode x = SortValue(a.doc, field, a.score), y = SortValue(b.doc, field, b.score);
                    // Missing values sort last either way.
                    int compared = x == null || y == null ? (x == null ? 1 : 0) - (y == null ? 1 : 0) : Compare(x, y) * (descending ? -1 : 1);
                    if (compared != 0)
                        return compared;
                }
                return 0;
            }));

            var array = new JsonArray();
            // Any from and size are served here, whereas Elasticsearch rejects a search whose from
            // plus size exceeds index.max_result_window, 10000 by default.
            foreach (var (ix, doc, score) in ordered.Skip((int)Num(body["from"], 0)).Take((int)Num(body["size"], 10)))
            {
                var hit = new JsonObject { ["_index"] = ix.Name, ["_type"] = doc.Type, ["_id"] = doc.Id, ["_score"] = scored ? score : null };
                if (doc.Routing != null)
                    hit["_routing"] = doc.Routing;
                // The whole source is always returned, and a _source filter in the request body is
                // ignored here, whereas Elasticsearch returns only the included fields.
                hit["_source"] = doc.Source.DeepClone();
                if (body["highlight"] is JsonObject highlight && Highlight(highlight, query, doc.Source) is JsonObject fragments)
                    hit["highlight"] = fragments;
                if (body["sort"] != null)
                    hit["sort"] = new JsonArray(sorts.Select(s => SortValue(doc, s.field, score)?.DeepClone()).ToArray());
                array.Add(hit);
            }

            // The total is always the exact count with relation eq, whereas Elasticsearch by
            // default counts exactly only up to 10000 hits and then reports gte.
            var total = new JsonObject { ["value"] = hits.Count, ["relation"] = "eq" };
            var result = new JsonObject
            {
                ["took"] = watch.ElapsedMilliseconds,
                ["timed_out"] = false,
                ["_shards"] = new JsonObject { ["total"] = indices.Count, ["successful"] = indices.Count, ["skipped"] = 0, ["failed"] = 0 },
                ["hits"] = new JsonObject { ["total"] = total, ["max_score"] = scored && hits.Count > 0 ? hits.Max(h => h.score) : null, ["hits"] = array }
            };
            // Aggregations in the body are not computed and no aggregations key is returned,
            // unlike Elasticsearch.
            if (body["suggest"] is JsonObject suggest)
                result["suggest"] = Suggest(indices, suggest, typedKeys);
            return result;
        }

        /// <summary>"field", {"field": "desc"} or {"field": {"order": "desc"}}; _score sorts descending unless told, other fields ascending.</summary>
        static (string field, bool descending) SortSpec(JsonNode spec)
        {
            string field = spec is JsonValue ? Str(spec) : spec.AsObject().First().Key, order = spec is JsonValue ? null : Str(Opt(spec[field], "order"));
            return (field, order == null ? field == "_score" : order == "desc");
        }

        /// <summary>
        /// Any source field can be sorted on here, text fields included, and strings compare
        /// ignoring case. Elasticsearch refuses to sort a text field without fielddata and orders
        /// keyword values by their bytes.
        /// </summary>
        static JsonNode SortValue(Doc doc, string field, double score) =>
            field == "_score" ? score : field == "_id" ? doc.Id : Nodes(doc.Source, Sub(field).path).OfType<JsonValue>().FirstOrDefault();

        /// <summary>The score of a document for a query, or null when it does not match.</summary>
        double? Eval(Index ix, Doc doc, JsonObject source, JsonNode query)
        {
            var (kind, body) = query.AsObject().First();
            double boost = Num(body?["boost"], 1);
            switch (kind)
            {
                case "match_all":
                    return boost;
                case "match":
                case "match_phrase":
                {
                    var (field, options) = body.AsObject().First();
                    double? score = Match(source, field, Str(Opt(options, "query")), kind == "match_phrase", Eq(Opt(options, "operator"), "and"), Fuzz(Opt(options, "fuzziness")));
                    return score * Num(Opt(options, "boost"), 1);
                }
                case "query_string":
                    return QueryString(source, body) * boost;
                case "term":
                {
                    var (field, options) = body.AsObject().First(p => p.Key != "boost");
                    string value = Str(Opt(options, "value"));
                    bool found = field == "_id" ? doc.Id == value : Texts(source, Sub(field).path).Any(t => t == value || Tokens(t).Contains(value));
                    return found ? boost * Num(Opt(options, "boost"), 1) : null;
                }
                case "range":
                {
                    var (field, bounds) = body.AsObject().First();
                    bool within = Nodes(source, Sub(field).path).Any(value => bounds.AsObject().All(bound => bound.Key switch
                    {
                        "gt" => Compare(value, bound.Value) > 0, "gte" => Compare(value, bound.Value) >= 0, "lt" => Compare(value, bound.Value) < 0, "lte" => Compare(value, bound.Value) <= 0, _ => true
                    }));
                    return within ? boost * Num(bounds["boost"], 1) : null;
                }
                case "bool":
                {
                    var must = List(body["must"]).Select(c => Eval(ix, doc, source, c)).ToList();
                    var should = List(body["should"]).Select(c => Eval(ix, doc, source, c)).OfType<double>().ToList();
                    if (must.Contains(null) || List(body["filter"]).Any(c => Eval(ix, doc, source, c) == null) || List(body["must_not"]).Any(c => Eval(ix, doc, source, c) != null))
                        return null;
                    bool onlyShould = must.Count + List(body["filter"]).Count == 0 && List(body["should"]).Count > 0;
                    // minimum_should_match is read only as a number. A percentage such as "75%"
                    // fails to parse and falls back to the default here, whereas Elasticsearch
                    // applies it as a share of the should clauses.
                    return should.Count >= Num(body["minimum_should_match"], onlyShould ? 1 : 0) ? (must.Sum() + should.Sum()) * boost : null;
                }
                case "dis_max":
                {
                    var scores = List(body["queries"]).Select(c => Eval(ix, doc, source, c)).OfType<double>().ToList();
                    return scores.Count == 0 ? null : (scores.Max() + Num(body["tie_breaker"], 0) * (scores.Sum() - scores.Max())) * boost;
                }
                case "function_score":
                    return FunctionScore(ix, doc, source, body) * boost;
                case "nested":
                {
                    // Each object under the path is matched on its own; the scores are averaged.
                    string path = Str(body["path"]);
                    var scores = Nodes(source, path).Select(e => Eval(ix, doc, Scoped(path, e), body["query"])).OfType<double>().ToList();
                    return scores.Count == 0 ? null : scores.Average() * boost;
                }
                case "has_parent":
                {
                    // The child names its parent in the join field; the parent is in the same index.
                    string join = ix.Mappings["properties"]?.AsObject().FirstOrDefault(p => Str(p.Value?["type"]) == "join").Key
                        ?? throw new EsError(400, "query_shard_exception", "[has_parent] no join field has been configured", ix.Name);
                    string parentId = Str((source[join] as JsonObject)?["parent"]);
                    if (parentId == null || !ix.Docs.TryGetValue(parentId, out Doc parent) || Relation(parent.Source[join]) != Str(body["parent_type"]))
                        return null;
                    double? score = Eval(ix, parent, parent.Source, body["query"]);
                    return score == null ? null : (body["score"]?.GetValue<bool>() == true ? score : 1) * boost;
                }
                default:
                    throw new EsError(400, "parsing_exception", $"unknown query [{kind}]");
            }
        }

        static string Relation(JsonNode join) => join is JsonObject o ? Str(o["name"]) : Str(join);

        static JsonObject Scoped(string path, JsonNode element)
        {
            JsonNode node = element.DeepClone();
            foreach (string part in path.Split('.').Reverse())
                node = new JsonObject { [part] = node };
            return (JsonObject)node;
        }

        static double? Match(JsonObject source, string field, string text, bool phrase, bool and, int fuzz, string mode = null)
        {
            (string path, string subField) = Sub(field);
            mode ??= subField;
            List<string> query = Tokens(text);
            List<List<string>> values = Texts(source, path).Select(Tokens).ToList();
            if (query.Count == 0)
                return null;
            if (phrase)
            {
                double count = values.Sum(value => Enumerable.Range(0, Math.Max(0, value.Count - query.Count + 1))
                    .Count(i => query.Select((t, k) => Like(t, value[i + k], mode, fuzz)).All(s => s > 0)));
                return count > 0 ? count : null;
            }
            var scores = query.Select(token => values.Sum(value => value.Sum(word => Like(token, word, mode, fuzz)))).ToList();
            int matched = scores.Count(s => s > 0);
            return matched == query.Count || (!and && matched > 0) ? scores.Sum() : null;
        }

        /// <summary>How well a query token fits an indexed word: 1 for a match, less for a fuzzy one, 0 for none.</summary>
        static double Like(string token, string word, string mode, int fuzz)
        {
            if (mode == "ngram")
                return token.Length >= 3 && word.Contains(token) ? 1 : 0;
            if (mode == "edgengram" || mode == "prefix")
                return word.StartsWith(token) ? 1 : 0;
            if (token == word)
                return 1;
            int max = fuzz < 0 ? (token.Length < 3 ? 0 : token.Length < 6 ? 1 : 2) : fuzz;
            if (max == 0 || Math.Abs(token.Length - word.Length) > max)
                return 0;
            int distance = Distance(token, word);
            return distance <= max ? 1.0 / (1 + distance) : 0;
        }

        /// <summary>Edit distance with transpositions, as fuzzy queries count it.</summary>
        static int Distance(string a, string b)
        {
            var d = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++)
            {
                for (int j = 0; j <= b.Length; j++)
                {
                    d[i, j] = i == 0 || j == 0 ? i + j : Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
                    if (i > 1 && j > 1 && a[i - 1] == b[j - 2] && a[i - 2] == b[j - 1])
                        d[i, j] = Math.Min(d[i, j], d[i - 2, j - 2] + 1);
                }
            }
            return d[a.Length, b.Length];
        }

        /// <summary>Simple query-string syntax: words, "phrases", field:word, word*, *, +word and -word.</summary>
        static IEnumerable<(string sign, string field, string value)> QueryStringTerms(JsonNode body)
        {
            // A field's ^boost is dropped here, and the AND, OR, NOT, && and || words are
            // discarded instead of grouping or combining clauses. Elasticsearch's query_string
            // applies both.
            string[] fields = body["fields"] is JsonArray array ? array.Select(f => Str(f).Split('^')[0]).ToArray() : new[] { Str(body["default_field"]) ?? "*" };
            return from Match term in Regex.Matches(Str(body["query"]) ?? "", @"([-+]?)(?:([\w.]+):)?(""[^""]*""|\S+)")
                   where term.Groups[3].Value is not ("AND" or "OR" or "NOT" or "&&" or "||")
                   from field in term.Groups[2].Success ? new[] { term.Groups[2].Value } : fields
                   select (term.Groups[1].Value, field, term.Groups[3].Value);
        }

        static double? QueryString(JsonObject source, JsonNode body)
        {
            bool and = Eq(body["default_operator"], "and");
            int fuzz = Fuzz(body["fuzziness"]), terms = 0;
            var scores = new List<double>();
            foreach (var group in QueryStringTerms(body).GroupBy(t => (t.sign, t.value)))
            {
                string value = group.Key.value;
                double? score = group.Max(t => value == "*"
                    ? (t.field == "*" || Nodes(source, Sub(t.field).path).Any() ? 1 : null)
                    : Match(source, t.field, value.Trim('"', '*'), value.StartsWith('"'), true, fuzz, value.Length > 1 && value.EndsWith('*') ? "prefix" : null));
                if (group.Key.sign == "-" ? score != null : score == null && (and || group.Key.sign == "+"))
                    return null;
                terms += group.Key.sign == "-" ? 0 : 1;
                scores.AddRange(group.Key.sign == "-" || score == null ? Array.Empty<double>() : new[] { score.Value });
            }
            return terms == 0 ? 1 : scores.Count > 0 ? scores.Sum() : null;
        }

        /// <summary>script_score and random_score functions, combined by score_mode and boost_mode.</summary>
        double? FunctionScore(Index ix, Doc doc, JsonObject source, JsonNode body)
        {
            if (Eval(ix, doc, source, body["query"] ?? MatchAll()) is not double score)
                return null;
            var values = new List<double>();
            foreach (JsonNode function in body["functions"] is JsonArray functions ? functions.ToList() : new List<JsonNode> { body })
            {
                if (function["filter"] != null && Eval(ix, doc, source, function["filter"]) == null)
                    continue;
                // Only weight, script_score and random_score take part, and a field_value_factor
                // or decay function without a weight is skipped, whereas Elasticsearch evaluates
                // them. random_score ignores seed and field here, which in Elasticsearch make the
                // values repeatable.
                double value = Num(function["weight"], 1);
                if (function["script_score"]?["script"] is JsonNode script)
                {
                    var fields = new JsonObject();
                    foreach (Match m in Regex.Matches(ScriptSource(script), @"doc\[['""]([^'""]+)['""]\]"))
                        fields[m.Groups[1].Value] = new JsonObject { ["value"] = Nodes(source, m.Groups[1].Value).FirstOrDefault()?.DeepClone() };
                    value *= Num(Painless.Value(ScriptSource(script), new JsonObject { ["_score"] = score, ["doc"] = fields, ["params"] = script["params"]?.DeepClone() }), 0);
                }
                else if (function["random_score"] != null)
                    value *= Random.Shared.NextDouble();
                else if (function["weight"] == null)
                    continue;
                values.Add(value);
            }
            if (values.Count == 0)
                return score;
            double combined = Str(body["score_mode"]) switch
            {
                "sum" => values.Sum(), "avg" => values.Average(), "max" => values.Max(), "min" => values.Min(), "first" => values[0], _ => values.Aggregate(1.0, (a, v) => a * v)
            };
            double result = Str(body["boost_mode"]) switch
            {
                "replace" => combined, "sum" => score + combined, "avg" => (score + combined) / 2, "max" => Math.Max(score, combined), "min" => Math.Min(score, combined), _ => score * combined
            };
            return result < Num(body["min_score"], double.MinValue) ? null : result;
        }

        #endregion

        #region Highlight, suggest, analyze

        /// <summary>Wraps the words that the query's clauses on that same field look for (require_field_match).</summary>
        static JsonObject Highlight(JsonObject highlight, JsonNode query, JsonObject source)
        {
            var terms = new List<(string field, string token, int fuzz, string mode)>();
            Collect(query, terms);
            var result = new JsonObject();
            JsonNode requested = highlight["fields"];
            foreach (var (field, options) in requested is JsonArray array ? array.SelectMany(f => f.AsObject()).ToList() : requested?.AsObject().ToList() ?? new List<KeyValuePair<string, JsonNode>>())
            {
                JsonNode Get(string key) => options?[key] ?? highlight[key];
                var (path, mode) = Sub(field);
                var mine = terms.Where(t => t.field == field || t.field == "*").ToList();
                int size = (int)Num(Get("fragment_size"), 100), count = (int)Num(Get("number_of_fragments"), 5);
                string pre = Str(List(Get("pre_tags")).FirstOrDefault()) ?? "<em>", post = Str(List(Get("post_tags")).FirstOrDefault()) ?? "</em>";
                var fragments = Texts(source, path).SelectMany(text => Fragments(text, mine, mode, size, count, pre, post, Eq(Get("encoder"), "html"))).ToList();
                if (Eq(Get("order"), "score"))
                    fragments = fragments.OrderByDescending(f => f.marks).ToList();
                if (fragments.Count > 0)
                    result[field] = new JsonArray(fragments.Take(count == 0 ? int.MaxValue : count).Select(f => (JsonNode)f.text).ToArray());
            }
            return result.Count > 0 ? result : null;
        }

        static void Collect(JsonNode query, List<(string field, string token, int fuzz, string mode)> terms)
        {
            foreach (var (key, value) in query is JsonArray array ? array.OfType<JsonObject>().SelectMany(q => q).ToList() : query is JsonObject o ? o.ToList() : new List<KeyValuePair<string, JsonNode>>())
            {
                if (key is "match" or "match_phrase" or "term")
                {
                    terms.AddRange(from clause in value.AsObject()
                                   from token in Tokens(Str(Opt(clause.Value, key == "term" ? "value" : "query")))
                                   select (clause.Key, token, Fuzz(Opt(clause.Value, "fuzziness")), (string)null));
                }
                else if (key == "query_string")
                {
                    terms.AddRange(from t in QueryStringTerms(value)
                                   where t.sign != "-" && t.value != "*"
                                   from token in Tokens(t.value)
                                   select (t.field, token, Fuzz(value["fuzziness"]), t.value.EndsWith('*') ? "prefix" : null));
                }
                else if (key is not ("has_parent" or "must_not"))
                {
                    Collect(value, terms);
                }
            }
        }

        /// <summary>Pieces of about fragment_size characters cut at word starts (number_of_fragments 0: the whole value) that hold a match.</summary>
        static IEnumerable<(string text, int marks)> Fragments(string text, List<(string field, string token, int fuzz, string mode)> terms, string mode, int size, int count, string pre, string post, bool html)
        {
            var marks = new List<(int start, int length)>();
            var words = Word.Matches(text).ToList();
            foreach (Match word in words)
            {
                string folded = Fold(word.Value.ToLowerInvariant());
                var term = terms.FirstOrDefault(t => Like(t.token, folded, t.mode ?? mode, t.fuzz) > 0);
                if (term.token == null)
                    continue;
                string how = term.mode ?? mode;
                int at = how == "ngram" ? Math.Max(0, folded.IndexOf(term.token, StringComparison.Ordinal)) : 0;
                marks.Add((word.Index + at, Math.Min(how is "ngram" or "edgengram" ? term.token.Length : word.Length, word.Length - at)));
            }

            var starts = new List<int> { 0 };
            foreach (Match word in words)
            {
                if (count > 0 && word.Index > starts[^1] && word.Index + word.Length - starts[^1] > size)
                    starts.Add(word.Index);
            }
            Func<string, string> encode = s => html ? WebUtility.HtmlEncode(s) : s;
            for (int i = 0; i < starts.Count; i++)
            {
                int from = starts[i], to = i + 1 < starts.Count ? starts[i + 1] : text.Length, position = from;
                var inside = marks.Where(m => m.start >= from && m.start < to).ToList();
                var fragment = new StringBuilder();
                foreach (var (at, length) in inside)
                {
                    int end = Math.Min(at + length, to);
                    fragment.Append(encode(text[position..at])).Append(pre).Append(encode(text[at..end])).Append(post);
                    position = end;
                }
                if (inside.Count > 0)
                    yield return (fragment.Append(encode(text[position..to])).ToString().Trim(), inside.Count);
            }
        }

        JsonObject Suggest(List<Index> indices, JsonObject suggest, bool typedKeys)
        {
            var result = new JsonObject();
            foreach (var (name, spec) in suggest.Where(p => p.Key != "text").ToList())
            {
                string kind = spec.AsObject().Select(p => p.Key).First(k => k is "term" or "phrase"), text = Str(spec["text"]) ?? Str(suggest["text"]) ?? "";
                JsonNode options = spec[kind];
                // How many documents hold each word of the field.
                Dictionary<string, int> vocabulary = indices.SelectMany(ix => ix.Docs.Values)
                    .SelectMany(d => Texts(d.Source, Sub(Str(options["field"])).path).SelectMany(Tokens).Distinct())
                    .GroupBy(t => t).ToDictionary(g => g.Key, g => g.Count());
                result[typedKeys ? kind + "#" + name : name] = kind == "term" ? TermSuggest(text, vocabulary, options) : PhraseSuggest(indices, text, vocabulary, options);
            }
            return result;
        }

        /// <summary>Indexed words within max_edits of the token that share its first prefix_length letters, best first.</summary>
        static List<(string text, double score, int freq)> Candidates(string token, Dictionary<string, int> vocabulary, JsonNode options)
        {
            int maxEdits = (int)Num(options?["max_edits"], 2), prefix = (int)Num(options?["prefix_length"], 1);
            return vocabulary.Where(v => token.Length >= Num(options?["min_word_length"], 4) && v.Key != token && Math.Abs(v.Key.Length - token.Length) <= maxEdits && string.CompareOrdinal(v.Key, 0, token, 0, prefix) == 0)
                .Select(v => (text: v.Key, distance: Distance(token, v.Key), freq: v.Value))
                .Where(c => c.distance <= maxEdits)
                .Select(c => (c.text, score: 1.0 - (double)c.distance / Math.Max(token.Length, c.text.Length), c.freq))
                .OrderByDescending(c => c.score).ThenByDescending(c => c.freq).ToList();
        }

        static JsonArray TermSuggest(string text, Dictionary<string, int> vocabulary, JsonNode options)
        {
            string mode = Str(options["suggest_mode"]) ?? "missing";
            var entries = new JsonArray();
            foreach (Match word in Word.Matches(text))
            {
                string token = Fold(word.Value.ToLowerInvariant());
                int freq = vocabulary.GetValueOrDefault(token);
                var found = Candidates(token, vocabulary, options).Where(c => !(mode == "missing" && freq > 0) && (mode != "popular" || c.freq > freq));
                var list = found.Take((int)Num(options["size"], 5)).Select(c => (JsonNode)new JsonObject { ["text"] = c.text, ["score"] = c.score, ["freq"] = c.freq });
                entries.Add(new JsonObject { ["text"] = token, ["offset"] = word.Index, ["length"] = word.Length, ["options"] = new JsonArray(list.ToArray()) });
            }
            return entries;
        }

        /// <summary>
        /// Replaces unknown words by the closest indexed ones: each alone, and as many together as
        /// max_errors allows; keeps the phrases that the collate query finds, most corrections first.
        /// </summary>
        JsonArray PhraseSuggest(List<Index> indices, string text, Dictionary<string, int> vocabulary, JsonNode options)
        {
            List<string> tokens = Tokens(text);
            JsonNode generator = List(options["direct_generator"]).FirstOrDefault(), collate = options["collate"];
            var fixes = tokens.Select((token, i) => (i, candidate: vocabulary.ContainsKey(token) ? default : Candidates(token, vocabulary, generator).FirstOrDefault()))
                .Where(f => f.candidate.text != null).OrderByDescending(f => f.candidate.score).ToList();
            double maxErrors = Num(options["max_errors"], 1);
            int allowed = maxErrors < 1 ? Math.Max(1, (int)(maxErrors * tokens.Count)) : (int)maxErrors;
            var sets = fixes.Select(f => new[] { f }).ToList();
            if (allowed > 1 && fixes.Count > 1)
                sets.Insert(0, fixes.Take(allowed).ToArray());

            var found = new JsonArray();
            bool prune = collate?["prune"]?.GetValue<bool>() == true;
            foreach (var set in sets)
            {
                string Phrase(string pre, string post) => string.Join(" ", tokens.Select((t, i) => set.FirstOrDefault(f => f.i == i).candidate.text is string fix ? pre + fix + post : t));
                bool matches = collate == null || Collate(indices, collate, Phrase("", ""));
                if (found.Count >= Num(options["size"], 5) || !(matches || prune))
                    continue;
                var option = new JsonObject { ["text"] = Phrase("", ""), ["score"] = set.Aggregate(1.0, (s, f) => s * f.candidate.score) };
                if (options["highlight"] is JsonObject highlight)
                    option["highlighted"] = Phrase(Str(highlight["pre_tag"]), Str(highlight["post_tag"]));
                if (prune)
                    option["collate_match"] = matches;
                found.Add(option);
            }
            return new JsonArray(new JsonObject { ["text"] = text, ["offset"] = 0, ["length"] = text.Length, ["options"] = found });
        }

        /// <summary>Fills the mustache template with the suggestion and the params and looks for a matching document.</summary>
        bool Collate(List<Index> indices, JsonNode collate, string suggestion)
        {
            JsonNode source = collate["query"]?["source"] ?? collate["query"];
            var values = new Dictionary<string, string> { ["suggestion"] = suggestion };
            foreach (var (key, value) in collate["params"] as JsonObject ?? new JsonObject())
                values[key] = Str(value);
            string json = Regex.Replace(source is JsonValue ? Str(source) : source.ToJsonString(), @"\{\{\s*(\w+)\s*\}\}", m => JsonEncodedText.Encode(values.GetValueOrDefault(m.Groups[1].Value) ?? "").ToString());
            JsonNode query = JsonNode.Parse(json);
            return indices.Any(ix => ix.Docs.Values.Any(d => Eval(ix, d, d.Source, query) != null));
        }

        /// <summary>Every analyzer here lower-cases and splits into words.</summary>
        JsonNode Analyze(string expression, JsonNode body)
        {
            if (expression != "_all")
                Resolve(expression);
            var tokens = new JsonArray();
            int position = 0, offset = 0;
            foreach (string text in List(body?["text"]).Select(Str))
            {
                foreach (Match word in Word.Matches(text))
                {
                    // Digit-only tokens get <NUM> and every other token <ALPHANUM>, whereas
                    // Elasticsearch's standard tokenizer types ideographs as <IDEOGRAPHIC> and
                    // hiragana as <HIRAGANA>.
                    string type = word.Value.All(char.IsDigit) ? "<NUM>" : "<ALPHANUM>";
                    tokens.Add(new JsonObject { ["token"] = word.Value.ToLowerInvariant(), ["start_offset"] = offset + word.Index, ["end_offset"] = offset + word.Index + word.Length, ["type"] = type, ["position"] = position++ });
                }
                offset += text.Length + 1;
                position += 100;
            }
            return new JsonObject { ["tokens"] = tokens };
        }

        #endregion

        #region By query, reindex

        JsonNode ByQuery(string expression, JsonNode body, bool delete)
        {
            var watch = Stopwatch.StartNew();
            JsonNode query = body?["query"] ?? MatchAll(), script = body?["script"];
            int total = 0, updated = 0, deleted = 0, noops = 0;
            foreach (Index index in Resolve(expression).Select(Open))
            {
                foreach (Doc doc in index.Docs.Values.Where(d => Eval(index, d, d.Source, query) != null).ToList())
                {
                    total++;
                    JsonObject context = Context(index.Name, doc.Type, doc.Id, doc.Routing, doc.Source);
                    if (!delete && script != null)
                        Painless.Run(ScriptSource(script), new JsonObject { ["ctx"] = context, ["params"] = script["params"]?.DeepClone() });
                    string op = delete ? "delete" : Str(context["op"]);
                    if (op == "noop")
                        noops++;
                    else if (op == "delete" && index.Docs.Remove(doc.Id))
                        deleted++;
                    else if (op != "delete")
                    {
                        (doc.Source, doc.SeqNo) = ((JsonObject)context["_source"].DeepClone(), _seqNo++);
                        doc.Version++;
                        updated++;
                    }
                }
            }
            return Summary(watch, total, updated, 0, deleted, noops, new JsonArray());
        }

        /// <summary>Reads the remote source through its _search, a page at a time.</summary>
        static async Task<JsonArray> FetchRemoteAsync(JsonNode body)
        {
            JsonNode remote = body?["source"]?["remote"];
            if (remote == null)
                return null;
            string host = Str(remote["host"]).TrimEnd('/'), index = string.Join(",", List(body["source"]["index"]).Select(Str));
            var hits = new JsonArray();
            const int size = 1000;
            // The remote index is read in from/size pages of 1000 through _search, whereas
            // Elasticsearch reads a remote reindex source by scroll.
            for (int from = 0; ; from += size)
            {
                var request = new JsonObject { ["from"] = from, ["size"] = size, ["query"] = body["source"]["query"]?.DeepClone() ?? MatchAll() };
                try
                {
                    using HttpResponseMessage response = await Http.PostAsync($"{host}/{index}/_search", new StringContent(request.ToJsonString(), Encoding.UTF8, "application/json"));
                    string text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        throw new EsError((int)response.StatusCode, "status_exception", $"remote [{host}] answered {(int)response.StatusCode}: {text}");
                    List<JsonNode> page = List(JsonNode.Parse(text)["hits"]["hits"]);
                    page.ForEach(hit => hits.Add(hit.DeepClone()));
                    if (page.Count < size)
                        return hits;
                }
                catch (HttpRequestException e)
                {
                    throw new EsError(500, "connect_exception", $"remote [{host}]: {e.Message}");
                }
            }
        }

        /// <summary>Copies documents, running the script on each: it may change ctx._index, _id, _routing and _source.</summary>
        JsonNode Reindex(JsonNode body, JsonArray remote)
        {
            var watch = Stopwatch.StartNew();
            JsonNode source = body["source"], dest = body["dest"], script = body["script"];
            List<Hit> hits = remote != null
                ? remote.Select(h => new Hit(Str(h["_index"]), Str(h["_type"]) ?? "_doc", Str(h["_id"]), Str(h["_routing"]), h["_source"].AsObject())).ToList()
                : (from ix in Resolve(string.Join(",", List(source["index"]).Select(Str)))
                   from d in ix.Docs.Values
                   where Eval(ix, d, d.Source, source["query"] ?? MatchAll()) != null
                   select new Hit(ix.Name, d.Type, d.Id, d.Routing, d.Source)).ToList();

            int created = 0, updated = 0, noops = 0;
            var failures = new JsonArray();
            foreach (Hit hit in hits)
            {
                JsonObject context = Context(hit.Index, hit.Type, hit.Id, hit.Routing, hit.Source);
                if (script != null)
                    Painless.Run(ScriptSource(script), new JsonObject { ["ctx"] = context, ["params"] = script["params"]?.DeepClone() });
                if (Str(context["op"]) == "noop")
                {
                    noops++;
                    continue;
                }
                // As in Elasticsearch, the script's ctx._index wins only when the script changed it.
                string index = Str(context["_index"]) == hit.Index ? Str(dest["index"]) : Str(context["_index"]);
                try
                {
                    var (status, _) = Put(index, Str(context["_id"]), Str(context["_routing"]), context["_source"].AsObject(), Str(dest["pipeline"]), Eq(dest["op_type"], "create"));
                    (created, updated) = status == 201 ? (created + 1, updated) : (created, updated + 1);
                }
                catch (EsError e)
                {
                    failures.Add(new JsonObject { ["index"] = index, ["type"] = "_doc", ["id"] = Str(context["_id"]), ["cause"] = ErrorCause(e), ["status"] = e.Status });
                }
            }
            return Summary(watch, hits.Count, updated, created, 0, noops, failures);
        }

        static JsonObject Context(string index, string type, string id, string routing, JsonObject source) =>
            new JsonObject { ["_index"] = index, ["_type"] = type, ["_id"] = id, ["_routing"] = routing, ["op"] = "index", ["_source"] = source.DeepClone() };

        static string ScriptSource(JsonNode script) => script is JsonValue ? Str(script) : Str(script["source"] ?? script["inline"]);

        static JsonObject Summary(Stopwatch watch, int total, int updated, int created, int deleted, int noops, JsonArray failures) => new JsonObject
        {
            ["took"] = watch.ElapsedMilliseconds, ["timed_out"] = false, ["total"] = total, ["updated"] = updated, ["created"] = created, ["deleted"] = deleted,
            ["batches"] = total > 0 ? 1 : 0, ["version_conflicts"] = 0, ["noops"] = noops, ["retries"] = new JsonObject { ["bulk"] = 0, ["search"] = 0 },
            ["throttled_millis"] = 0, ["requests_per_second"] = -1.0, ["throttled_until_millis"] = 0, ["failures"] = failures
        };

        /// <summary>
        /// The part of Painless the code's scripts use: statements "a.b['c'] = expr;", "x++;" and
        /// "if (cond) {...} else {...}"; expressions with || &amp;&amp; == != + - * /, literals,
        /// new HashMap(), and paths over ctx, params, _score and doc['field'].value.
        /// </summary>
        sealed class Painless
        {
            static readonly Regex Token = new Regex(@"\s*('(?:[^'\\]|\\.)*'|""(?:[^""\\]|\\.)*""|\d+(?:\.\d+)?|\w+|==|!=|\+\+|&&|\|\||\S)");
            static readonly string[][] Levels = { new[] { "||" }, new[] { "&&" }, new[] { "==", "!=" }, new[] { "+", "-" }, new[] { "*", "/" } };

            readonly List<string> _tokens;
            readonly JsonObject _variables;
            int _at;

            Painless(string source, JsonObject variables) => (_tokens, _variables) = (Token.Matches(source).Select(m => m.Groups[1].Value).ToList(), variables);

            public static void Run(string source, JsonObject variables)
            {
                var script = new Painless(source, variables);
                while (script.Next != null)
                    script.Statement(true);
            }

            public static JsonNode Value(string source, JsonObject variables) => new Painless(source, variables).Expression(0);

            string Next => _at < _tokens.Count ? _tokens[_at] : null;

            void Expect(string token)
            {
                if (Next != token)
                    throw new EsError(400, "script_exception", $"expected [{token}] but found [{Next}]");
                _at++;
            }

            /// <summary>Reads one statement, and carries it out only when run is set.</summary>
            void Statement(bool run)
            {
                if (Next == ";")
                {
                    _at++;
                }
                else if (Next == "{")
                {
                    for (_at++; Next != "}" && Next != null;)
                        Statement(run);
                    Expect("}");
                }
                else if (Next == "if")
                {
                    _at++;
                    Expect("(");
                    bool yes = Truthy(Expression(0));
                    Expect(")");
                    Statement(run && yes);
                    if (Next == "else")
                    {
                        _at++;
                        Statement(run && !yes);
                    }
                }
                else
                {
                    var (parent, key) = Path();
                    bool increment = Next == "++";
                    _at += increment ? 1 : 0;
                    if (!increment)
                        Expect("=");
                    JsonNode value = increment ? Number(Num(parent?[key], 0) + 1) : Expression(0);
                    if (run)
                        parent[key] = value?.DeepClone();
                }
            }

            /// <summary>A path such as ctx._source['count']: the object that holds the last key, and that key.</summary>
            (JsonObject parent, string key) Path()
            {
                JsonObject parent = _variables;
                string key = _tokens[_at++];
                while (Next == "." || Next == "[")
                {
                    bool dot = _tokens[_at++] == ".";
                    parent = parent?[key] as JsonObject;
                    key = dot ? _tokens[_at++] : Str(Expression(0));
                    if (!dot)
                        Expect("]");
                }
                return (parent, key);
            }

            JsonNode Expression(int level)
            {
                if (level == Levels.Length)
                    return Unary();
                JsonNode left = Expression(level + 1);
                while (Next != null && Levels[level].Contains(Next))
                {
                    string op = _tokens[_at++];
                    JsonNode right = Expression(level + 1);
                    double x = Num(left, 0), y = Num(right, 0);
                    left = op switch
                    {
                        "||" => Truthy(left) || Truthy(right), "&&" => Truthy(left) && Truthy(right), "==" => JsonNode.DeepEquals(left, right), "!=" => !JsonNode.DeepEquals(left, right),
                        "+" when IsString(left) || IsString(right) => Str(left) + Str(right), "+" => Number(x + y), "-" => Number(x - y), "*" => Number(x * y), _ => Number(x / y)
                    };
                }
                return left;
            }

            JsonNode Unary()
            {
                string token = Next ?? throw new EsError(400, "script_exception", "unexpected end of script");
                if (!(token[0] is '\'' or '"' || char.IsDigit(token[0])) && token is not ("!" or "-" or "(" or "new" or "true" or "false" or "null"))
                {
                    var (parent, key) = Path();
                    return parent?[key];
                }
                _at++;
                switch (token)
                {
                    case "(":
                        JsonNode value = Expression(0);
                        Expect(")");
                        return value;
                    case "new":
                        string type = _tokens[_at++];
                        Expect("(");
                        Expect(")");
                        return type.EndsWith("Map") ? new JsonObject() : new JsonArray();
                }
                return token switch
                {
                    "!" => !Truthy(Unary()), "-" => Number(-Num(Unary(), 0)), "true" => true, "false" => false, "null" => null,
                    _ => token[0] is '\'' or '"' ? Regex.Unescape(token[1..^1]) : Number(double.Parse(token, CultureInfo.InvariantCulture))
                };
            }

            static bool Truthy(JsonNode node) => node is JsonValue value && value.GetValueKind() == JsonValueKind.True;

            static bool IsString(JsonNode node) => node is JsonValue value && value.GetValueKind() == JsonValueKind.String;
        }

        #endregion

        #region JSON and text helpers

        static JsonNode Parse(string body) => string.IsNullOrWhiteSpace(body) ? null : JsonNode.Parse(body);

        static List<JsonNode> List(JsonNode node) => node is JsonArray array ? array.ToList() : node == null ? new List<JsonNode>() : new List<JsonNode> { node };

        /// <summary>An option of a query clause, which may also come in short form ("field": "text").</summary>
        static JsonNode Opt(JsonNode options, string key) => options is JsonObject o ? o[key] : key is "query" or "value" or "order" ? options : null;

        static string Str(JsonNode node) => node == null ? null : node is JsonValue v && v.GetValueKind() == JsonValueKind.String ? (string)v : node.ToJsonString();

        static bool Eq(JsonNode node, string text) => string.Equals(Str(node), text, StringComparison.OrdinalIgnoreCase);

        static bool TryNum(JsonNode node, out double number)
        {
            number = 0;
            return node is JsonValue v && v.GetValueKind() is JsonValueKind.Number or JsonValueKind.String && double.TryParse(Str(v), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        static double Num(JsonNode node, double fallback) => TryNum(node, out double number) ? number : fallback;

        static JsonNode Number(double number) => number == Math.Floor(number) && Math.Abs(number) < 1e15 ? JsonValue.Create((long)number) : JsonValue.Create(number);

        static int Compare(JsonNode a, JsonNode b) => TryNum(a, out double x) && TryNum(b, out double y) ? x.CompareTo(y) : string.Compare(Str(a), Str(b), StringComparison.OrdinalIgnoreCase);

        /// <summary>Fuzziness: -1 for AUTO, else the edit distance (0 when absent).</summary>
        static int Fuzz(JsonNode node) => node == null ? 0 : Str(node).StartsWith("AUTO", StringComparison.OrdinalIgnoreCase) ? -1 : (int)Num(node, 0);

        /// <summary>A field name as the source path and the sub-field suffix: title.lang → (title, lang).</summary>
        static (string path, string mode) Sub(string field)
        {
            int dot = field.LastIndexOf('.');
            return dot > 0 && Suffixes.Contains(field[(dot + 1)..]) ? (field[..dot], field[(dot + 1)..]) : (field, "");
        }

        /// <summary>The values at a dotted path; arrays are flattened, and keys may hold dots themselves.</summary>
        static IEnumerable<JsonNode> Nodes(JsonNode node, string path) => Nodes(node, path.Split('.'), 0);

        static IEnumerable<JsonNode> Nodes(JsonNode node, string[] parts, int at)
        {
            if (node is JsonArray array)
                return array.SelectMany(e => Nodes(e, parts, at));
            if (at == parts.Length)
                return node == null ? Enumerable.Empty<JsonNode>() : new[] { node };
            for (int end = parts.Length; end > at && node is JsonObject o; end--)
            {
                if (o.TryGetPropertyValue(string.Join('.', parts[at..end]), out JsonNode child))
                    return Nodes(child, parts, end);
            }
            return Enumerable.Empty<JsonNode>();
        }

        static IEnumerable<JsonNode> Leaves(JsonNode node) =>
            node is JsonObject o ? o.SelectMany(p => Leaves(p.Value)) : node is JsonArray a ? a.SelectMany(Leaves) : node == null ? Enumerable.Empty<JsonNode>() : new[] { node };

        /// <summary>The text values of a field; "*" means every field.</summary>
        static IEnumerable<string> Texts(JsonNode source, string path) => (path == "*" ? Leaves(source) : Nodes(source, path)).OfType<JsonValue>().Select(Str);

        /// <summary>
        /// Every token is accent-folded whatever the field's analyzer, whereas Elasticsearch's
        /// standard analyzer only lower-cases and keeps accents.
        /// </summary>
        static List<string> Tokens(string text) => text == null ? new List<string>() : Word.Matches(text).Select(m => Fold(m.Value.ToLowerInvariant())).ToList();

        /// <summary>Accented Latin letters lose their accents, as the asciifolding filter does.</summary>
        static string Fold(string word) => string.Concat(word.Select(c => c >= 'À' && c < 'ɐ' ? c.ToString().Normalize(NormalizationForm.FormD)[0] : c));

        static JsonObject MatchAll() => new JsonObject { ["match_all"] = new JsonObject() };

        static JsonObject Ack() => new JsonObject { ["acknowledged"] = true };

        static JsonObject Shards(int count) => new JsonObject { ["total"] = count * 2, ["successful"] = count, ["failed"] = 0 };

        static string NewId() => Convert.ToBase64String(Guid.NewGuid().ToByteArray())[..20].Replace('+', '-').Replace('/', '_');

        static JsonObject Info()
        {
            var version = new JsonObject { ["number"] = "7.10.2", ["build_flavor"] = "default", ["build_type"] = "tar", ["build_hash"] = "747e1cc71def077253878a59143c1f785afa92b9" };
            (version["build_date"], version["build_snapshot"], version["lucene_version"]) = ("2021-01-13T00:42:12.435326Z", false, "8.7.0");
            (version["minimum_wire_compatibility_version"], version["minimum_index_compatibility_version"]) = ("6.8.0", "6.0.0-beta1");
            return new JsonObject { ["name"] = Environment.MachineName, ["cluster_name"] = "elasticsearch", ["cluster_uuid"] = "stand-in-cluster-uuid0", ["version"] = version, ["tagline"] = "You Know, for Search" };
        }

        static JsonNode CatPlugins(string format)
        {
            var rows = new[] { "analysis-kuromoji", "ingest-attachment" }.Select(c => new JsonObject { ["name"] = Environment.MachineName, ["component"] = c, ["version"] = "7.10.2" }).ToArray();
            return format == "json" ? new JsonArray(rows) : JsonValue.Create(string.Concat(rows.Select(r => $"{r["name"]} {r["component"]} {r["version"]}\n")));
        }

        static EsError NotFound(string index) => new EsError(404, "index_not_found_exception", $"no such index [{index}]", index);

        static JsonObject ErrorCause(EsError e)
        {
            var cause = new JsonObject { ["type"] = e.Type, ["reason"] = e.Message };
            if (e.Type == "index_not_found_exception")
                (cause["resource.type"], cause["resource.id"]) = ("index_or_alias", e.Index);
            if (e.Index != null)
                (cause["index_uuid"], cause["index"]) = ("_na_", e.Index);
            return cause;
        }

        static JsonObject Error(EsError e)
        {
            JsonObject cause = ErrorCause(e);
            cause.Insert(0, "root_cause", new JsonArray(ErrorCause(e)));
            return new JsonObject { ["error"] = cause, ["status"] = e.Status };
        }

        #endregion
    }
}
