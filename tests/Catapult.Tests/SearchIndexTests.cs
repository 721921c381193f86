using System;
using System.IO;
using System.Linq;
using Cli.Catapult;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. Run enters a ConsoleOutput scope, so
    /// this class shares the collection with the other console tests.
    /// </summary>
    [Collection("Console")]
    public class SearchIndexTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes and indexes its own
        /// folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "search-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A target's output: three topics and a micro-content answer with a phrase and a scope.
        /// </summary>
        public SearchIndexTests()
        {
            Write("Output/Content/Welcome.htm", "<html><head><title>Welcome to Orchard</title></head><body><h1>Welcome</h1><p>Orchard grows apples and pears in rows.</p></body></html>");
            Write("Output/Content/Pruning.htm", "<html><head><title>Pruning trees</title><meta name=\"description\" content=\"How trees are pruned.\" /></head><body><p>Prune the apple trees in winter; pruning keeps rows open.</p></body></html>");
            Write("Output/Content/Harvest.htm", "<html><head><title>Harvest</title></head><body><p>Apples are picked in autumn, pears a little later.</p></body></html>");
            // This page has no title element, so its topic title becomes the file name, "Prune".
            // Its linkto resolves against the file's own folder to "Pruning.htm".
            Write("Output/Content/MicroContent/Prune.htm", "<html><head><meta name=\"phrase\" value=\"how to prune\" /><meta name=\"scopes\" value=\"Garden\" /><meta name=\"linkto\" value=\"../Pruning.htm\" /></head><body><p>Cut in winter.</p></body></html>");
        }

        public void Dispose()
        {
            // An IOException during cleanup is swallowed so that it cannot fail a test that
            // already passed.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private void Write(string relative, string text)
        {
            string path = Path.Combine(_dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private string Read(string name) => File.ReadAllText(Path.Combine(_dir, "Search", name));

        private int Run(params string[] options)
        {
            using (new ConsoleOutput())
                return new Program().Run(new[] { "search-index", Path.Combine(_dir, "Output"), Path.Combine(_dir, "Search") }.Concat(options).ToArray());
        }

        [Fact]
        public void WritesTheDatabaseOfSeveralTopics()
        {
            Assert.Equal(0, Run());
            string master = Read("Search.js");
            Assert.StartsWith("define({r:0,st:'',n:0,t:[0],m:[0],u:['", master);
            Assert.EndsWith("]]});", master);
            string topics = Read("SearchTopic_Chunk0.js");
            // l counts the body's words. "Prune the apple trees in winter; pruning keeps rows
            // open." gives 10, and "Cut in winter." gives 3.
            Assert.Contains("u:\"Pruning.htm\",l:10,t:\"Pruning trees\",i:0,a:\"How trees are pruned.\"", topics);
            Assert.Contains("u:\"MicroContent/Prune.htm\",l:3,t:\"Prune\",m:0", topics);
            Assert.Contains("\"orchard\":{\"orchard\":[", Read("SearchStem_Chunk0.js"));
            Assert.Contains("\"prune\":{\"prune\":[", Read("SearchStem_Chunk0.js"));
            // Phrases are keyed by the word as written, not by its stem.
            Assert.Contains("\"pruning\":{", Read("SearchPhrase_Chunk0.js"));
            Assert.Contains("\"Harvest.htm\":", Read("SearchUrl_Chunk0.js"));
            string micro = Read("MicroContent_Chunk0.js");
            Assert.Contains("c:\"\\u003cp\\u003eCut in winter.\\u003c/p\\u003e\",p:[\"how to prune\"],l:\"Pruning.htm\",tr:false", micro);
            Assert.Matches("define\\(\\{\"Garden\":\\{t:\\[\\d\\]\\},\\}\\);", Read("MicroContentScopes.js"));
        }

        [Fact]
        public void FilesWordsUnderTheirEnglishStems()
        {
            Write("Output/Content/Spring.htm", "<html><head><title>Spring</title></head><body><p>Cut the branches in spring.</p></body></html>");
            Assert.Equal(0, Run());
            string stems = Read("SearchStem_Chunk0.js");
            Assert.Contains("\"spring\":{\"spring\":[", stems);
            Assert.Contains("\"branch\":{\"branches\":[", stems);
            // "pruning" is filed under "prune" next to "prune" itself. The [^}]* lets other words
            // stand between them.
            Assert.Matches("\"prune\":\\{[^}]*\"pruning\":\\[", stems);
        }

        [Fact]
        public void IndexesTheTextAsItStandsWithoutScriptsAndStyles()
        {
            Write("Output/Content/Closing.htm", "<html><head><title>Closing</title></head><body><h1>Closing</h1><p>Press <b>OK</b>, then <i>Close</i> <b>now</b>.</p><script>var zebra = 1;</script><style>.quagga { }</style></body></html>");
            Assert.Equal(0, Run());
            // Inline elements add no spaces, while the heading and the paragraph are joined by
            // one.
            Assert.Contains("a:\"Closing Press OK, then Close now.\"", Read("SearchTopic_Chunk0.js"));
            foreach (string file in new[] { "SearchStem_Chunk0.js", "SearchPhrase_Chunk0.js" })
            {
                Assert.Contains("\"now\":", Read(file));
                Assert.DoesNotContain("zebra", Read(file));
                Assert.DoesNotContain("quagga", Read(file));
            }
        }

        [Fact]
        public void SplitsChunksAtTheChunkSize()
        {
            Assert.Equal(0, Run("--chunk-size", "120"));
            var stems = Directory.GetFiles(Path.Combine(_dir, "Search"), "SearchStem_Chunk*.js");
            Assert.True(stems.Length > 2);
            foreach (string chunk in stems.Concat(Directory.GetFiles(Path.Combine(_dir, "Search"), "SearchPhrase_Chunk*.js")))
            {
                string text = File.ReadAllText(chunk);
                Assert.StartsWith("define({\"", text);
                Assert.EndsWith("});", text);
                // Equal brace counts show that no chunk was cut inside an entry. This holds
                // because the indexed words contain no braces.
                Assert.Equal(text.Count(c => c == '{'), text.Count(c => c == '}'));
            }
            // The master lists the first stem of each stem chunk (and the first one again first).
            string master = Read("Search.js");
            // The 4 skips the ",s:[" prefix itself.
            string stemList = master.Substring(master.IndexOf(",s:[") + 4);
            // Splitting on commas works only while no stem contains a comma.
            Assert.Equal(stems.Length + 1, stemList.Substring(0, stemList.IndexOf("],p:")).Split(',').Length);
        }
    }
}
