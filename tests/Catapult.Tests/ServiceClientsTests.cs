/*
 * Runs the report-exception and notify-build commands against local servers, then fetches what
 * each server received with an HTTP GET on the same URL. Each test gets its own temporary folder,
 * created in the constructor and deleted with its contents in Dispose. The one test whose service
 * is unreachable runs the built program in a separate mono process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using Cli.Catapult;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The service clients (013, 016) through the program's commands against their stand-ins.
    /// </summary>
    [Collection("Console")]
    public class ServiceClientsTests : CommandTests, IDisposable
    {
        /// <summary>
        /// The GUID's N form is 32 hex digits with no hyphens, which keeps folder names unique
        /// across test instances.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ServiceClientsTests-" + Guid.NewGuid().ToString("N"));

        public ServiceClientsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Blocks on the GET and returns the body, which lists what the server received.
        /// </summary>
        private static string Received(string url)
        {
            using (var http = new HttpClient())
                return http.GetStringAsync(url).Result;
        }

        [Fact]
        public void ACrashLogReachesTheServiceAsSentAndAnUnreachableServiceGivesFalse()
        {
            string log = Path.Combine(_folder, "log.xml");
            File.WriteAllText(log, "<CrashLog Version=\"12.0\"><Exception Type=\"System.NullReferenceException\">Object reference &amp; more</Exception></CrashLog>");
            using (var server = new StandInServer("productexception"))
            {
                string url = "https://" + server.Host + "/Service.ProductException/ProductExceptionService.asmx";
                var sent = Run("report-exception", log, "--url", url);
                Assert.True(sent.ExitCode == 0, sent.Out + sent.Error);
                // The command prints True when the service took the log.
                Assert.Equal("True", sent.Out.Trim());
                Assert.Contains("<log><CrashLog Version=\"12.0\"><Exception Type=\"System.NullReferenceException\">Object reference &amp; more</Exception></CrashLog></log>", Received(url));
            }

            // Where nothing answers, the command prints False and exits with code 1.
            var unreachable = Run("report-exception", log, "--url", "http://localhost:9/ProductExceptionService.asmx");
            Assert.Equal(1, unreachable.ExitCode);
            Assert.Equal("False", unreachable.Out.Trim());
        }

        [Fact]
        public void AnOptionWithoutItsValueIsAUsageError()
        {
            // A file name holding a space and non-ASCII letters; the usage error comes before the
            // file matters.
            string log = Path.Combine(_folder, "Grüße log.xml");
            File.WriteAllText(log, "<CrashLog Version=\"12.0\"/>");
            var usage = Run("report-exception", log, "--url");
            Assert.Equal(1, usage.ExitCode);
            Assert.Contains("Usage: catapult report-exception", usage.Error);
            // A --target with no value is a usage error as well.
            var notify = Run("notify-build", "http://localhost:9/BuildNotificationService", "--target");
            Assert.Equal(1, notify.ExitCode);
            Assert.Contains("Usage: catapult notify-build", notify.Error);
        }

        [Fact]
        public void ABuildsNotificationsReachTheServiceInOrderWithTheirHeader()
        {
            // Port 0 lets the system pick a free port, and the URL below is built from
            // server.Host.
            using (var server = new StandInServer("buildnotifications", "--urls", "http://127.0.0.1:0"))
            {
                string url = "http://" + server.Host + "/BuildNotificationService";
                var build = Run("notify-build", url, "--target", "WebHelp");
                Assert.True(build.ExitCode == 0, build.Out + build.Error);
                Assert.Contains("Ping: True", build.Out);

                // One line per call received, with the operation name as its first word, in the
                // order the calls arrived.
                string[] received = Received(url).Split('\n');
                Assert.Equal(new[] { "BuildStart", "TargetStart", "SetProgress", "IncProgress", "Log", "IncProgress", "LogCompileStatus", "TargetComplete", "BuildComplete" },
                    received.Select(line => line.Split(' ')[0]));
                Assert.All(received, line => Assert.Contains("header(Guid=", line));
                Assert.Contains("Id=1", received[0]);
                Assert.Contains("Target=WebHelp", received[0]);
                // The fifth call, the Log, carries a warning with ErrorID 4001.
                Assert.Contains("ErrorID=4001", received[4]);
                Assert.Contains("messageType=Warning", received[4]);
                // BuildComplete carries the build's statistics, with the one warning.
                Assert.Contains("stats(", received[8]);
                Assert.Contains("Warnings=1", received[8]);
            }
        }

        [Fact]
        public void WithTheServiceDownTheNotificationsAreSkipped()
        {
            // In a process of its own: Mono's WCF keeps the failed channel's state, which would
            // hold up the next client of the test process.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(StandInServer.RepositoryRoot, "Cli.Catapult", "bin", "Debug", "net48", "Cli.Catapult.exe") + "\" notify-build http://localhost:9/BuildNotificationService")
                { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                // Standard output is read to its end before waiting, so the child cannot block on
                // a full pipe. The wait gives up after 60 seconds.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                // With the service down, the program exits with code 1, reports the ping as False
                // and says the notifications were skipped.
                Assert.Equal(1, process.ExitCode);
                Assert.Contains("Ping: False", output);
                Assert.Contains("skipped", output);
            }
        }
    }
}
