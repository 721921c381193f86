/*
 * Provides commands that work with a process manager and the servers started through it. "run"
 * hosts the service until Ctrl+C or cancellation. start, list, kill and "content-services start"
 * go through WithProcessManagerAsync, which acquires a client from a fresh Application and shuts
 * that application down however the work ends. start and kill subscribe to change notifications
 * before they act, then wait up to five seconds for the matching state. "elasticsearch start"
 * checks that both servers answer, and failed checks give ConsoleApplicationErrorCode rather than
 * an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.ContentServicesKit;
using TELTATRO.CoreKit;
using TELTATRO.ElasticPcl;
using TELTATRO.ElasticsearchKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The process manager (the service 036 hosts, reached through 018's client) and the servers
    /// started through it: Content Services (008 through 005) and Elasticsearch (012). A command
    /// that needs the process manager uses the one running on this machine
    /// (process-manager run), or else hosts one for its own run: attached child processes (the
    /// servers) then end with the command.
    /// </summary>
    public partial class Program
    {
        private void AddProcessManagerCommands()
        {
            _commands.Add(new Command("process-manager run", "process-manager run",
                S.Get(400, "Hosts the process manager until Ctrl+C and shows each process that starts or ends."), RunProcessManagerAsync));
            _commands.Add(new Command("process-manager start", "process-manager start <program> [<arguments>] [--title <title>] [--url <url>]",
                S.Get(401, "Starts a process through the process manager."), StartManagedProcessAsync));
            _commands.Add(new Command("process-manager list", "process-manager list",
                S.Get(402, "Lists the process manager's running processes."), ListManagedProcessesAsync));
            _commands.Add(new Command("process-manager kill", "process-manager kill <pid>",
                S.Get(403, "Ends a process of the process manager."), KillManagedProcessAsync));
            _commands.Add(new Command("content-services start", "content-services start <url> [--elasticsearch <url>]",
                S.Get(404, "Starts Content Services on the URL unless it answers there (a stale version is closed)."), StartContentServicesAsync));
            _commands.Add(new Command("elasticsearch start", "elasticsearch start <es-url> <web-url>",
                S.Get(405, "Starts Elasticsearch and Content Services unless they answer."), StartElasticsearchAsync));
            _commands.Add(new Command("elasticsearch portal", "elasticsearch portal <web-url> <target-guid>",
                S.Get(406, "Opens the target's page of the Content Services portal in the browser."), ViewTargetPortalAsync));
        }

        /// <summary>
        /// As App.ProcessManager (036): hosts the service and a client of it, and shows the
        /// client's change notifications, as its tray lists them.
        /// </summary>
        private async Task<int> RunProcessManagerAsync(string[] args, CancellationToken cancellationToken)
        {
            // The service host is added before StartAsync, so it starts with the application. A
            // null host ends the command before anything starts.
            var application = new Application();
            var serviceHost = ComponentLoader.TryLoadProcessManagerServiceHost();
            if (serviceHost == null)
                throw new CommandException(S.Get(407, "The process-manager service could not be loaded."));
            application.ServiceHosts.Add(serviceHost);
            var serviceClient = ComponentLoader.TryLoadProcessManager();
            // The client is added only when it implements IProcessManager. Without that, the
            // service still runs, but no change is printed.
            if (serviceClient is IProcessManager processManager)
            {
                processManager.ProcessChanged += (sender, e) => WriteProcessChange(e.ProcessInfo);
                application.ServiceClients.Add(serviceClient);
            }

            // Completes on the first of Ctrl+C or the command's token. TrySetResult lets both fire
            // without throwing.
            var stop = new TaskCompletionSource<bool>();
            ConsoleCancelEventHandler onCancel = (sender, e) =>
            {
                // Cancelling the key press keeps the process alive, so the finally block can shut
                // the application and its attached processes down.
                e.Cancel = true;
                stop.TrySetResult(true);
            };
            Console.CancelKeyPress += onCancel;
            try
            {
                await application.StartAsync();
                Console.WriteLine(S.Get(408, "The process manager runs; Ctrl+C ends it and its attached processes."));
                // The registration is disposed once the wait ends, so a later cancellation does
                // not touch the finished source.
                using (cancellationToken.Register(() => stop.TrySetResult(true)))
                    await stop.Task;
            }
            finally
            {
                Console.CancelKeyPress -= onCancel;
                await application.ShutdownAsync();
            }
            return 0;
        }

        private Task<int> StartManagedProcessAsync(string[] args, CancellationToken cancellationToken)
        {
            // A copy is taken because TakeProcessManagerOption removes each option and its value
            // from the list. "start node app.js --title Web" leaves ["node", "app.js"], giving the
            // program node with the arguments app.js.
            var rest = args.ToList();
            string title = TakeProcessManagerOption(rest, "--title");
            string url = TakeProcessManagerOption(rest, "--url");
            if (rest.Count == 0)
                throw new CommandException(S.Get(409, "Usage: catapult process-manager start <program> [<arguments>] [--title <title>] [--url <url>]"));

            return WithProcessManagerAsync(async processManager =>
            {
                // The subscription comes before StartProcessAsync, so a Starting notification
                // raised during the start is not missed.
                var changes = FollowProcessChanges(processManager);
                var runInfo = processManager.CreateProcessRunInfo();
                runInfo.FileName = rest[0];
                runInfo.Arguments = string.Join(" ", rest.Skip(1).Select(QuoteArgument));
                runInfo.Title = title;
                runInfo.Url = url;
                int pid = await processManager.StartProcessAsync(runInfo);
                Console.WriteLine(S.Get(410, "Started process {0}."), pid);
                // Returns 0 whether or not the notification arrives within the wait.
                await WaitForProcessChangeAsync(changes, pid, ProcessStateType.Starting);
                return 0;
            });
        }

        private Task<int> ListManagedProcessesAsync(string[] args, CancellationToken cancellationToken)
        {
            return WithProcessManagerAsync(async processManager =>
            {
                var processes = await processManager.GetActiveProcessesAsync();
                if (processes.Length == 0)
                    Console.WriteLine(S.Get(411, "No processes."));
                foreach (var process in processes)
                    Console.WriteLine("{0,-8} {1} {2}", process.Id, process.Title, process.Url);
                return 0;
            });
        }

        private Task<int> KillManagedProcessAsync(string[] args, CancellationToken cancellationToken)
        {
            // Exactly one argument is accepted, and it must parse as an integer id.
            if (args.Length != 1 || !int.TryParse(args[0], out int pid))
                throw new CommandException(S.Get(412, "Usage: catapult process-manager kill <pid>"));

            return WithProcessManagerAsync(async processManager =>
            {
                var changes = FollowProcessChanges(processManager);
                // An id the manager does not list gets a clear error before any kill is attempted.
                if (!(await processManager.GetActiveProcessesAsync()).Any(p => p.Id == pid))
                    throw new CommandException(string.Format(S.Get(413, "The process manager runs no process {0}."), pid));
                await processManager.KillProcessAsync(pid);
                await WaitForProcessChangeAsync(changes, pid, ProcessStateType.Completing);
                return 0;
            });
        }

        private Task<int> StartContentServicesAsync(string[] args, CancellationToken cancellationToken)
        {
            var rest = args.ToList();
            // The option pair is removed first, and exactly one argument, the URL, must remain.
            string elasticsearchUrl = TakeProcessManagerOption(rest, "--elasticsearch");
            if (rest.Count != 1)
                throw new CommandException(S.Get(414, "Usage: catapult content-services start <url> [--elasticsearch <url>]"));

            var manager = new ContentServicesManager(new Url(rest[0]), new ExecContext());
            // With no --elasticsearch, env stays null. Otherwise it holds only ELASTICSEARCH_URL
            // for the started server.
            StringDictionary env = null;
            if (elasticsearchUrl != null)
            {
                env = new StringDictionary();
                env["ELASTICSEARCH_URL"] = new Url(elasticsearchUrl).ToString();
            }

            return WithProcessManagerAsync(async processManager =>
            {
                await manager.InitializeContentServicesAsync(processManager, env);
                return await ReportContentServicesAsync(manager);
            });
        }

        private async Task<int> StartElasticsearchAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length != 2)
                throw new CommandException(S.Get(415, "Usage: catapult elasticsearch start <es-url> <web-url>"));

            var application = new Application();
            var webServiceUrl = new Url(args[1]);
            var manager = new ElasticServiceManager(new Url(args[0]), webServiceUrl, new ExecContext());
            int exitCode = 0;
            try
            {
                // A failed start is printed and recorded, and the checks below still run, so the
                // output shows each server's state. Any failed step makes the exit code nonzero.
                try
                {
                    await manager.StartServicesAsync();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(S.Get(416, "Error: {0}"), e.Message);
                    exitCode = ConsoleApplicationErrorCode;
                }
                WriteHostingNote(application);
                // Elasticsearch counts as answering only when its response carries the expected
                // version at the configured JSON path.
                if (await WebServiceHelper.TryAssertResponseAsync(args[0], ElasticSearchSettings.Version, ElasticSearchSettings.VersionJsonPath))
                {
                    Console.WriteLine(S.Get(417, "Elasticsearch {0} answers at {1}."), ElasticSearchSettings.Version, args[0]);
                }
                else
                {
                    Console.Error.WriteLine(S.Get(418, "Elasticsearch {0} does not answer at {1}."), ElasticSearchSettings.Version, args[0]);
                    exitCode = ConsoleApplicationErrorCode;
                }
                if (await ReportContentServicesAsync(new ContentServicesManager(webServiceUrl)) != 0)
                    exitCode = ConsoleApplicationErrorCode;
            }
            finally
            {
                await application.ShutdownAsync();
            }
            return exitCode;
        }

        private Task<int> ViewTargetPortalAsync(string[] args, CancellationToken cancellationToken)
        {
            if (args.Length != 2)
                throw new CommandException(S.Get(419, "Usage: catapult elasticsearch portal <web-url> <target-guid>"));
            // Only the web URL is passed, and the Elasticsearch URL is left null.
            new ElasticServiceManager(null, new Url(args[0])).ViewTargetPortal(args[1]);
            return Task.FromResult(0);
        }

        private const int ConsoleApplicationErrorCode = TELTATRO.ConsoleKit.ConsoleApplication.ExitCodeError;

        /// <summary>
        /// Returns 0 and writes to stdout when Content Services answers. Otherwise it writes to
        /// stderr and returns the console error code.
        /// </summary>
        private static async Task<int> ReportContentServicesAsync(ContentServicesManager manager)
        {
            if (await manager.IsContentServicesRunningAsync())
            {
                Console.WriteLine(S.Get(420, "Content Services {0} answers at {1}."), ContentServicesSettings.Version, manager.WebServiceUrl);
                return 0;
            }
            Console.Error.WriteLine(S.Get(421, "Content Services {0} does not answer at {1}."), ContentServicesSettings.Version, manager.WebServiceUrl);
            return ConsoleApplicationErrorCode;
        }

        /// <summary>
        /// Runs the work with a client of the process manager, as the parts acquire it, and shuts
        /// the command's application down afterwards.
        /// </summary>
        private static async Task<int> WithProcessManagerAsync(Func<IProcessManager, Task<int>> work)
        {
            var application = new Application();
            try
            {
                // The client is disposed before the finally block shuts the application down. An
                // exception from the work still reaches the caller after the shutdown.
                using (var processManager = await application.AcquireProcessManagerAsync())
                {
                    WriteHostingNote(application);
                    return await work(processManager);
                }
            }
            finally
            {
                await application.ShutdownAsync();
            }
        }

        private static void WriteHostingNote(Application application)
        {
            // A non-empty ServiceHosts list means no process manager was found and this command
            // hosts its own.
            if (application.ServiceHosts.Count > 0)
                Console.WriteLine(S.Get(422, "No process manager ran: this command hosts one until it ends ('catapult process-manager run' keeps one)."));
        }

        private static BlockingCollection<IProcessInfo> FollowProcessChanges(IProcessManager processManager)
        {
            // The collection is unbounded, and the handler is never removed, so every later
            // notification from this client is queued.
            var changes = new BlockingCollection<IProcessInfo>();
            processManager.ProcessChanged += (sender, e) => changes.Add(e.ProcessInfo);
            return changes;
        }

        /// <summary>
        /// Shows the process manager's notification of the process's change, when it comes within
        /// five seconds.
        /// </summary>
        private static Task WaitForProcessChangeAsync(BlockingCollection<IProcessInfo> changes, int pid, ProcessStateType state)
        {
            // Runs on the thread pool because TryTake blocks. Each TryTake waits only for the time
            // left, for example at most 1.8 s after 3.2 s have passed. Notifications for other ids
            // or states are dropped, and the loop goes on.
            return Task.Run(() =>
            {
                var watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 5000)
                {
                    // Math.Max keeps the timeout from going negative once the five seconds have
                    // run out between the loop check and the call.
                    if (changes.TryTake(out var change, TimeSpan.FromMilliseconds(Math.Max(0, 5000 - watch.ElapsedMilliseconds))) && change.Id == pid && change.State == state)
                    {
                        WriteProcessChange(change);
                        return;
                    }
                }
                // A missing notification is only reported and does not change the command's
                // result.
                Console.Error.WriteLine(S.Get(423, "No {0} notification came for process {1}."), state, pid);
            });
        }

        private static void WriteProcessChange(IProcessInfo process)
        {
            Console.WriteLine(S.Get(424, "Process changed: {0} {1} {2} {3}"), process.State, process.Id, process.Title, process.Url);
        }

        private static string TakeProcessManagerOption(List<string> args, string name)
        {
            // Matching ignores case and takes only the first occurrence. ["a", "--URL", "u", "b"]
            // returns "u" and leaves ["a", "b"]. An option with no value after it throws.
            int index = args.FindIndex(a => string.Equals(a, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                return null;
            if (index + 1 >= args.Count)
                throw new CommandException(string.Format(S.Get(425, "{0} needs a value."), name));
            string value = args[index + 1];
            args.RemoveRange(index, 2);
            return value;
        }

        private static string QuoteArgument(string argument)
        {
            // Quotes an argument that is empty or holds a space, tab or quote, and escapes inner
            // quotes with a backslash. `say "hi"` becomes `"say \"hi\""`, and an empty argument
            // becomes `""`.
            return argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '"' }) < 0
                ? argument
                : "\"" + argument.Replace("\"", "\\\"") + "\"";
        }
    }
}
