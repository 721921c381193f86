using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cli.ConsoleAsyncKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The program's start: catapult &lt;command&gt; &lt;arguments&gt;. Each job of the parts is one
    /// command; it creates the part's own classes, hands them their settings and input, and runs
    /// them, as the host application would.
    /// </summary>
    public partial class Program : AsyncConsoleApplication
    {
        private readonly List<Command> _commands = new List<Command>();

        public Program()
        {
            _commands.Add(new Command("help", "help", S.Get(1, "Lists the commands."), (args, ct) => Task.FromResult(Help())));
            AddProcessManagerCommands();
            AddDialogCommands();
            AddExportCommands();
            AddServiceNowCommands();
            AddZendeskCommands();
            AddMarkdownCommands();
            AddServiceCommands();
            AddConfluenceCommands();
            AddExcelCommands();
            AddSyndicateCommands();
            AddSalesforceCommands();
            AddWriterCommands();
            AddWordCommands();
            AddCloudCommands();
        }

        public static int Main(string[] args)
        {
            int exitCode = new Program().Run(args);
            EndWindowThread();
            return exitCode;
        }

        /// <summary>
        /// Runs the command whose words start the arguments, the longest first, with the arguments
        /// that follow its words.
        /// </summary>
        protected override Task<int> RunAsync(CancellationToken cancellationToken)
        {
            var command = _commands.Where(c => c.Matches(Args)).OrderByDescending(c => c.Words.Length).FirstOrDefault();
            if (command == null)
                throw new CommandException(string.Format(S.Get(2, "Unknown command '{0}'. 'catapult help' lists the commands."), string.Join(" ", Args)));
            return command.RunAsync(Args.Skip(command.Words.Length).ToArray(), cancellationToken);
        }

        protected override void ShowUsage()
        {
            Help();
        }

        private int Help()
        {
            Console.WriteLine(S.Get(3, "Usage: catapult <command> <arguments>"));
            Console.WriteLine(S.Get(4, "Commands:"));
            foreach (var command in _commands)
                Console.WriteLine("  {0,-50} {1}", command.Usage, command.Description);
            return 0;
        }
    }
}
