using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Service.BuildNotifications.Client;
using Service.ProductException.Client;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The service clients: a crash log sent to the product-exception service (013), and the
    /// build engine's notifications for one target pushed to the build-notifications service
    /// (016).
    /// </summary>
    public partial class Program
    {
        private void AddServiceCommands()
        {
            _commands.Add(new Command("report-exception", "report-exception <log.xml> [--url <service-url>]",
                S.Get(1500, "Sends a crash log to the product-exception service and prints whether it was taken."), (args, ct) => Task.FromResult(ReportException(args))));
            _commands.Add(new Command("notify-build", "notify-build <service-url> [--target <name>]",
                S.Get(1501, "Sends a build of one target (start, progress, a log line, completion) to the build-notifications service."), NotifyBuildAsync));
        }

        private static string Option(string[] args, string name)
        {
            int at = Array.IndexOf(args, name);
            return at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
        }

        private int ReportException(string[] args)
        {
            if (args.Length == 0 || args[0].StartsWith("--") || args.Last() == "--url")
                throw new CommandException(S.Get(1502, "Usage: catapult report-exception <log.xml> [--url <service-url>]"));
            var log = new XmlDocument();
            log.Load(Path.GetFullPath(args[0]));
            string url = Option(args, "--url");

            // The client does not catch a failed request; the host counts it as not sent.
            bool sent;
            using (var client = url == null ? new ProductExceptionServiceClient() : new ProductExceptionServiceClient(url))
            {
                try
                {
                    sent = client.LogProductException(log);
                }
                catch (WebException e)
                {
                    Console.Error.WriteLine(e.Message);
                    sent = false;
                }
            }
            Console.WriteLine(sent);
            return sent ? 0 : 1;
        }

        /// <summary>
        /// The build engine's part: one build of one target, told to the service as it goes.
        /// Notifications the client cannot deliver are skipped, as the client does.
        /// </summary>
        private Task<int> NotifyBuildAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length == 0 || args[0].StartsWith("--") || args.Last() == "--target")
                throw new CommandException(S.Get(1503, "Usage: catapult notify-build <service-url> [--target <name>]"));
            // On a thread of the pool, as the build engine runs: Mono's WCF client ends its calls
            // through the caller's synchronization context, which the console's context would
            // hold up while it waits for the call.
            return Task.Run(() => SendBuildNotificationsAsync(args));
        }

        private async Task<int> SendBuildNotificationsAsync(string[] args)
        {
            var build = new BuildInfo { Id = 1, Guid = Guid.NewGuid(), ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id, Target = Option(args, "--target") ?? "HTML5" };
            var client = new BuildNotificationWcfClient(args[0]);
            if (!await client.TryOpenAsync())
            {
                Console.Error.WriteLine(string.Format(S.Get(1504, "Could not open {0}: {1}"), args[0], client.OpenError.Message));
                return 1;
            }
            bool available = await client.PingAsync();
            Console.WriteLine(string.Format(S.Get(1505, "Ping: {0}"), available));

            await client.BuildStartAsync(build);
            await client.TargetStartAsync(build);
            await client.SetProgressAsync(build, 0, 2);
            await client.IncProgressAsync(build, 1);
            await client.LogAsync(build, new LogEntry { Target = build.Target, Subsystem = "Build", ErrorID = 4001, File = "Content/Welcome.htm", Message = "A link has no target.", LineIndex = 12 }, LogMessageType.Warning);
            await client.IncProgressAsync(build, 1);
            await client.LogCompileStatusAsync(build, "Compiled 2 topics.", LogMessageType.Standard);
            await client.TargetCompleteAsync(build);
            await client.BuildCompleteAsync(build, Path.Combine(Path.GetTempPath(), "Output", build.Target), 1, 0, 0);
            await client.CloseAsync();
            Console.WriteLine(available ? S.Get(1506, "The build's notifications were sent.") : S.Get(1507, "The service does not answer: the notifications were skipped."));
            return available ? 0 : 1;
        }

        private class BuildInfo : IBuildInfo
        {
            public int Id { get; set; }
            public Guid Guid { get; set; }
            public int ProcessId { get; set; }
            public string Target { get; set; }
            public string ParentTarget { get; set; }
        }
    }
}
