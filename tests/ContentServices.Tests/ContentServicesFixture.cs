/*
 * Builds the shared context for Content Services tests: two Elasticsearch server processes started
 * from the Stubs.Servers build, and the Web.ContentServices app hosted in memory through
 * WebApplicationFactory. The app's settings point its data root, SQLite file and both
 * Elasticsearch URLs at these processes and the temporary folder. Client talks to the hosted app,
 * and Es talks directly to the current Elasticsearch process. TargetFiles builds one published
 * target's files, and PublishAsync sends them in order: an optional log download, one post per
 * file under a shared upload id, then the upsert call. Dispose stops everything and deletes the
 * data root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using TELTATRO.ElasticPcl;
using Web.ContentServices;
using Xunit;

namespace ContentServices.Tests
{
    /// <summary>
    /// One Elasticsearch stand-in (stubs/Servers), started with dotnet on a free port of 127.0.0.1.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process _process;

        public string Url { get; }

        public StandIn(string dll)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            // ArgumentList quotes each argument on its own, so a DLL path with spaces stays one
            // argument; port 0 lets the OS pick a free port.
            foreach (var arg in new[] { dll, "elasticsearch", "--urls", "http://127.0.0.1:0" })
                info.ArgumentList.Add(arg);
            // Completed on the output reader's thread with the first listening address;
            // TrySetResult ignores any later listening line.
            var listening = new TaskCompletionSource<string>();
            _process = Process.Start(info);
            _process.OutputDataReceived += (s, e) =>
            {
                // e.Data is null once the stream closes, and the null check turns that into -1.
                int at = e.Data?.IndexOf("Now listening on: ") ?? -1;
                if (at >= 0)
                    listening.TrySetResult(e.Data.Substring(at + "Now listening on: ".Length).Trim());
            };
            _process.BeginOutputReadLine();
            // Standard error is read and discarded, so its pipe cannot fill and stall the process.
            _process.BeginErrorReadLine();
            if (!listening.Task.Wait(TimeSpan.FromSeconds(60)))
                throw new InvalidOperationException("The Elasticsearch stand-in did not start: " + dll);
            // The trailing slash lets relative request paths append to this base address.
            Url = listening.Task.Result + "/";
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree, not only the dotnet host.
            if (!_process.HasExited)
                _process.Kill(true);
            _process.Dispose();
        }
    }

    /// <summary>
    /// Content Services through its real Startup against two stand-ins: the current server and a
    /// legacy one for imports. The data root and SQLite file live in a temporary folder.
    /// </summary>
    public sealed class ContentServicesFixture : IDisposable
    {
        public const string HighlightPre = "<span class=\"search-result-highlight\">";

        public StandIn Elastic { get; }
        public StandIn Legacy { get; }
        /// <summary>
        /// A unique folder per fixture; it is not created here, and Dispose deletes it only if it
        /// exists.
        /// </summary>
        public string DataRoot { get; } = Path.Combine(Path.GetTempPath(), "content-services-tests-" + Guid.NewGuid().ToString("N"));
        public WebApplicationFactory<Startup> Factory { get; }
        public HttpClient Client { get; }
        public HttpClient Es { get; }

        public ContentServicesFixture()
        {
            string baseDir = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // The configuration is the name of the folder above the framework folder of the test
            // output, for bin/Debug/net10.0 that is Debug, so the server DLL comes from the same
            // configuration as the tests.
            string configuration = Path.GetFileName(Path.GetDirectoryName(baseDir));
            string root = baseDir;
            // Walks up from the test output to the first folder holding Program.slnx, the
            // repository root.
            while (!File.Exists(Path.Combine(root, "Program.slnx")))
                root = Path.GetDirectoryName(root);
            string dll = Path.Combine(root, "stubs", "Servers", "bin", configuration, "net10.0", "Stubs.Servers.dll");

            Elastic = new StandIn(dll);
            // A second, separate process serves as the legacy server that imports read from.
            Legacy = new StandIn(dll);
            Es = new HttpClient { BaseAddress = new Uri(Elastic.Url) };
            Factory = CreateFactory(Elastic.Url);
            // Redirects are not followed, so tests can inspect redirect responses themselves.
            Client = Factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        }

        /// <summary>
        /// The current Elasticsearch URL is a parameter so a test can build a factory pointed
        /// elsewhere, for example at DeadUrl, while the data root and legacy URL stay shared.
        /// </summary>
        public WebApplicationFactory<Startup> CreateFactory(string elasticsearchUrl)
        {
            var settings = new Dictionary<string, string>
            {
                ["ContentServicesStartUpConfigSettings:DataRootDir"] = DataRoot,
                ["ConnectionStrings:DefaultConnection"] = "Data Source=" + Path.Combine(DataRoot, "targets.db"),
                ["ConnectionStrings:LegacyElasticsearchUrl"] = Legacy.Url,
                ["ELASTICSEARCH_URL"] = elasticsearchUrl
            };
            // The in-memory collection is added last, so its keys override the app's own
            // configuration sources.
            return new WebApplicationFactory<Startup>().WithWebHostBuilder(b =>
                b.ConfigureAppConfiguration((context, config) => config.AddInMemoryCollection(settings)));
        }

        /// <summary>An address on which nothing listens.</summary>
        public static string DeadUrl()
        {
            // Port 0 makes the OS assign a free port; stopping the listener releases it, so
            // requests to the returned address find no listener.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        /// <summary>
        /// A random GUID with an _en-us suffix gives each test its own index.
        /// </summary>
        public static string NewIndex() => Guid.NewGuid() + "_en-us";

        public static byte[] LogZip { get; } = CreateLogZip();

        private static byte[] CreateLogZip()
        {
            var stream = new MemoryStream();
            // leaveOpen true keeps the MemoryStream usable after the archive closes, and the
            // archive must close before ToArray so its directory is written.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry("published.log").Open()))
                writer.Write("Pruning.htm\nWatering.htm\nHarvest.htm");
            return stream.ToArray();
        }

        /// <summary>
        /// The files a desktop publish uploads for a target, with the Windows target paths it sends:
        /// HelpSystem.xml, the ElasticSerializer JSON chunks for topics and micro content, the log.
        /// </summary>
        public static List<(string path, byte[] bytes)> TargetFiles(string index, string targetName = "HTML5")
        {
            // The Guid attribute carries the index name, next to the target name and search
            // settings.
            string helpSystem = $@"<?xml version=""1.0"" encoding=""utf-8""?>
<WebHelpSystem PartialWordSearch=""true"" MinimumWordSize=""3"" IncludeImportance=""true"" IncludeMicroContent=""true"" MicroContentMinScore=""0"">
  <Elasticsearch Guid=""{index}"" ProjectName=""Orchard Guide"" TargetName=""{targetName}"" Language=""English"" FragCharLimit=""120"" FragsPerResult=""1"" AutoFuzzy=""true""
    AutocompleteEnabled=""true"" AutocompleteProjectContent=""true"" AutocompleteSearchHistory=""true"" AutocompleteTotalResults=""6"" AutocompletePersonalResults=""2"" GlobalThreshold=""1"" />
</WebHelpSystem>";
            // Three topics with HTML bodies; the log zip lists the same three file names.
            var topics = new List<Topic>
            {
                Doc(new Topic { Title = "Pruning fruit trees", Description = "When and how to prune", PageRank = 1 }, "Pruning.htm",
                    "<h1>Pruning fruit trees</h1><p>Prune apple and pear trees in late winter while they are dormant.</p>"),
                Doc(new Topic { Title = "Watering the orchard", Description = "Watering young trees", PageRank = 1 }, "Watering.htm",
                    "<h1>Watering the orchard</h1><p>Water young trees deeply once a week; summer pruning is rarely needed.</p>"),
                Doc(new Topic { Title = "Harvest calendar", Description = "Picking times", PageRank = 0.5 }, "Harvest.htm",
                    "<h1>Harvest calendar</h1><p>Apples ripen from August to October; pick pears while firm.</p>")
            };
            var microContents = new List<MicroContent>
            {
                Doc(new MicroContent
                {
                    Phrases = new List<MicroContentPhrase> { new MicroContentPhrase("when to prune") },
                    Source = "Pruning.htm", SourceTitle = "Pruning fruit trees", Scopes = new[] { "faq" },
                    Html = "<p>Prune in late winter, before the buds break.</p>"
                }, "prune.htm", "<p>Prune in late winter, before the buds break.</p>")
            };
            // Topics and micro content use the same chunk file name, FormatIndexName of the target
            // plus -0.json, in different folders.
            string chunk = ElasticHelpers.FormatIndexName(targetName) + "-0.json";
            // Target paths use backslashes, as a Windows publish sends them.
            return new List<(string, byte[])>
            {
                (@"ContentServices\Data\HelpSystem.xml", System.Text.Encoding.UTF8.GetBytes(helpSystem)),
                (@"ContentServices\SerializedData\" + chunk, Json(topics)),
                (@"ContentServices\SerializedData\MicroContent\" + chunk, Json(microContents)),
                (targetName + ".log.zip", LogZip)
            };
        }

        // As ElasticSerializer.CreateChunk writes a chunk.
        private static byte[] Json<T>(List<T> docs) => System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(docs.ToArray(), Formatting.Indented));

        /// <summary>
        /// Fills what a serialized document carries: the path, a hash id from that path, a fixed
        /// creation time, and the HTML page as base64 with its byte length as the size; the fixed
        /// time keeps the JSON the same on every run.
        /// </summary>
        private static T Doc<T>(T doc, string path, string body) where T : Document
        {
            byte[] html = System.Text.Encoding.UTF8.GetBytes("<html><body>" + body + "</body></html>");
            doc.Path = path;
            doc.HashId = ElasticHelpers.GenerateHashId(path);
            doc.DateCreated = new DateTime(2024, 3, 1, 10, 0, 0, DateTimeKind.Utc);
            doc.FileSize = html.Length;
            doc.Content = Convert.ToBase64String(html);
            return doc;
        }

        /// <summary>
        /// Publishes as the desktop does: fetches the previous log file (unless told not to),
        /// posts each file, then asks for the target to be upserted. Returns the upsert response.
        /// </summary>
        public async Task<HttpResponseMessage> PublishAsync(string index, List<(string path, byte[] bytes)> files = null, string uploadId = null, bool fetchLog = true)
        {
            // A missing upload id gets a new one; each post and the upsert share it.
            uploadId ??= Guid.NewGuid().ToString("N");
            if (fetchLog)
                (await Client.GetAsync($"/admin/downloadlogfile?guid={index}")).EnsureSuccessStatusCode();
            foreach (var (path, bytes) in files ?? TargetFiles(index))
            {
                // Each file is sent with an absolute Windows source path built from its target
                // path, and its bytes as base64 flagged Encoded.
                string fullPath = @"C:\Users\author\Documents\Orchard\Output\HTML5\" + path;
                var body = new { OriginalPath = fullPath, FullPath = fullPath, TargetPath = path, Content = Convert.ToBase64String(bytes), Encoded = true };
                (await Client.PostAsJsonAsync($"/admin/publish?uploadId={uploadId}&index={index}", body)).EnsureSuccessStatusCode();
            }
            // The upsert response is returned without a status check, so callers can assert
            // success or failure.
            return await Client.GetAsync($"/admin/upserttarget?uploadId={uploadId}&index={index}");
        }

        public async Task<string> GetStringAsync(string url)
        {
            HttpResponseMessage response = await Client.GetAsync(url);
            // The status is asserted before the body is read, so a failed request fails the test
            // at this call.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        public void Dispose()
        {
            // The client and factory go first so the hosted app stops before the Elasticsearch
            // processes are killed, and the data root is deleted last.
            Client.Dispose();
            Factory.Dispose();
            Es.Dispose();
            Elastic.Dispose();
            Legacy.Dispose();
            if (Directory.Exists(DataRoot))
                Directory.Delete(DataRoot, true);
        }
    }
}
