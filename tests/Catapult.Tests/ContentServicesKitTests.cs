/*
 * Tests the content-services and elasticsearch commands and the ContentServicesManager checks
 * against real loopback ports. FreeUrl picks a URL on a port the OS chose. VersionServer answers
 * the version request at such a URL the way a running Content Services of a given version does,
 * without starting one. Tests that start the real server check what the command printed, captured
 * by ConsoleOutput, and whether anything still answers afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Cli.Catapult;
using TELTATRO.AppKit;
using TELTATRO.ContentServicesKit;
using TELTATRO.CoreKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// Content Services (002) started and checked by 008 through 005 and the process manager, and
    /// with Elasticsearch by 012. The runs start the built Web.ContentServices.dll that the build
    /// copies into resources/.
    /// </summary>
    [Collection("Console")]
    public class ContentServicesKitTests
    {
        [Fact]
        public void ContentServicesStartStartsTheBuiltServerReportsItConnectedAndItEndsWithTheCommand()
        {
            string url = FreeUrl();
            using (var console = new ConsoleOutput())
            {
                // Nothing answers at url yet, so the command starts the server, reports the
                // connection and then confirms that the expected version answers.
                Assert.Equal(0, new Program().Run(new[] { "content-services", "start", url }));
                Assert.Contains("Connected to " + url, console.Out);
                Assert.Contains("Content Services 1.6.0 answers at " + url, console.Out);
            }
            // The server was the command's attached child process.
            Assert.False(new ContentServicesManager(new Url(url)).IsContentServicesRunningAsync().Result);
        }

        [Fact]
        public void ContentServicesStartStartsNoneWhenTheRightVersionAnswers()
        {
            // Version 1.6.0 already answers, so it counts as running and no process is started,
            // which is why there is no Connected to line.
            using (var server = new VersionServer("1.6.0"))
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(0, new Program().Run(new[] { "content-services", "start", server.Url }));
                Assert.DoesNotContain("Connected to", console.Out);
                Assert.Contains("Content Services 1.6.0 answers at " + server.Url, console.Out);
            }
        }

        [Fact]
        public async Task TheRunningCheckWantsTheExactVersion()
        {
            using (var server = new VersionServer("1.6.0"))
                Assert.True(await new ContentServicesManager(new Url(server.Url)).IsContentServicesRunningAsync());
            // Another version counts as not running, and so does a URL where nothing listens.
            using (var server = new VersionServer("1.5.0"))
                Assert.False(await new ContentServicesManager(new Url(server.Url)).IsContentServicesRunningAsync());
            Assert.False(await new ContentServicesManager(new Url(FreeUrl())).IsContentServicesRunningAsync());
        }

        [Fact]
        public async Task AStaleServerOfAnotherVersionIsClosedAndOthersAreLeft()
        {
            var application = new Application();
            using (var server = new VersionServer("1.5.0"))
            {
                try
                {
                    // The process manager comes from the Application, and the finally block shuts
                    // the Application down even when an assertion fails.
                    using (var processManager = await application.AcquireProcessManagerAsync())
                    {
                        // Both are long sleeps tied to a URL: the stale one to where version 1.5.0
                        // answers, the other to a free URL.
                        int stale = await processManager.StartProcessAsync(SleepAt(processManager, server.Url));
                        int other = await processManager.StartProcessAsync(SleepAt(processManager, FreeUrl()));
                        var log = new StringWriter();

                        // Only the process at the manager's URL is closed, because the version
                        // answering there is not 1.6.0. The other process stays and is killed by
                        // the test.
                        await new ContentServicesManager(new Url(server.Url), new ExecContext(log, log)).CloseStaleContentServicesAsync(processManager);

                        var active = (await processManager.GetActiveProcessesAsync()).Select(p => p.Id).ToArray();
                        Assert.DoesNotContain(stale, active);
                        Assert.Contains(other, active);
                        Assert.Contains("Content Services 1.6.0 is required for this build. Closing Content Services 1.5.0...", log.ToString());
                        Assert.Contains("Content Services 1.5.0 has been closed.", log.ToString());
                        await processManager.KillProcessAsync(other);
                    }
                }
                finally
                {
                    await application.ShutdownAsync();
                }
            }
        }

        [Fact]
        public void ElasticsearchStartReportsTheMissingJdkAndStillBringsUpContentServices()
        {
            string elasticsearchUrl = FreeUrl(), webUrl = FreeUrl();
            string javaHome = Environment.GetEnvironmentVariable("JAVA_HOME");
            // A JAVA_HOME that points at a missing folder makes the JDK check fail. The finally
            // block restores the old value, and if it was unset, setting null removes the variable
            // again.
            Environment.SetEnvironmentVariable("JAVA_HOME", Path.Combine(Path.GetTempPath(), "no-jdk-here"));
            try
            {
                using (var console = new ConsoleOutput())
                {
                    // The run exits with 1 yet still starts Content Services at webUrl, and it
                    // reports that Elasticsearch does not answer at its own URL.
                    Assert.Equal(1, new Program().Run(new[] { "elasticsearch", "start", elasticsearchUrl, webUrl }));
                    Assert.Contains("Java Development Kit (JDK) 1.8 is required to build targets using Elasticsearch", console.Error);
                    Assert.Contains("Connected to " + webUrl, console.Out);
                    Assert.Contains("Content Services 1.6.0 answers at " + webUrl, console.Out);
                    Assert.Contains("Elasticsearch 7.10.2 does not answer at " + elasticsearchUrl, console.Error);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("JAVA_HOME", javaHome);
            }
        }

        private static TELTATRO.CommonInterfacesKit.IProcessRunInfo SleepAt(TELTATRO.CommonInterfacesKit.IProcessManager processManager, string url)
        {
            var runInfo = processManager.CreateProcessRunInfo();
            // sleep 30 keeps the process alive through the test, and Url ties it to the address
            // the manager checks.
            runInfo.FileName = "sleep";
            runInfo.Arguments = "30";
            runInfo.Url = url;
            return runInfo;
        }

        private static string FreeUrl()
        {
            // Port 0 has the OS pick a free port, and the listener is stopped at once so the URL's
            // user can bind that port. HttpListener prefixes must end in a slash.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        /// <summary>
        /// Answers GET common/version with the given version, as Content Services does.
        /// </summary>
        private sealed class VersionServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public VersionServer(string version)
            {
                Url = FreeUrl();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                Task.Run(async () =>
                {
                    while (_listener.IsListening)
                    {
                        HttpListenerContext context;
                        try
                        {
                            // Once Dispose closes the listener this throws, which ends the loop
                            // and the task.
                            context = await _listener.GetContextAsync();
                        }
                        catch (Exception)
                        {
                            return;
                        }
                        // Only the exact path /common/version gets 200 with the version as its
                        // body. Any other path gets 404 with an empty body.
                        bool known = context.Request.Url.AbsolutePath == "/common/version";
                        context.Response.StatusCode = known ? 200 : 404;
                        byte[] body = Encoding.UTF8.GetBytes(known ? version : string.Empty);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                });
            }

            public string Url { get; }

            public void Dispose()
            {
                _listener.Close();
            }
        }
    }
}
