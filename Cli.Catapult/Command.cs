using System;
using System.Threading;
using System.Threading.Tasks;

namespace Cli.Catapult
{
    /// <summary>
    /// One job of the program: its words on the command line ("publish servicenow"), its usage
    /// and what runs it with the arguments that follow those words.
    /// </summary>
    public class Command
    {
        public string[] Words { get; }
        public string Usage { get; }
        public string Description { get; }
        public Func<string[], CancellationToken, Task<int>> RunAsync { get; }

        public Command(string name, string usage, string description, Func<string[], CancellationToken, Task<int>> runAsync)
        {
            Words = name.Split(' ');
            Usage = usage;
            Description = description;
            RunAsync = runAsync;
        }

        /// <summary>
        /// Whether the arguments start with this command's words.
        /// </summary>
        public bool Matches(string[] args)
        {
            if (args.Length < Words.Length)
                return false;
            for (int i = 0; i < Words.Length; i++)
            {
                if (!string.Equals(args[i], Words[i], StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// A command line that the program cannot run.
    /// </summary>
    public class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }
}
