using System;
using System.Diagnostics;

namespace TELTATRO.ConsoleKit
{
    /// <summary>
    /// Base of the product's console programs: Init reads the arguments, Run does the work,
    /// Cleanup always follows, and an exception becomes a message and an exit code.
    /// </summary>
    public abstract class ConsoleApplication
    {
        /// <summary>
        /// The exit code of a run that ended with an exception.
        /// </summary>
        public const int ExitCodeError = 1;

        protected string[] Args { get; private set; }

        /// <summary>
        /// Keeps the arguments. A result of zero or more ends the run with that exit code; a
        /// negative one lets the work go on. No arguments, or a help switch, show the usage and
        /// end the run.
        /// </summary>
        public int Init(string[] args)
        {
            Args = args ?? new string[0];
            if (Args.Length == 0 || Array.IndexOf(HelpSwitches, Args[0]) >= 0)
            {
                ShowUsage();
                return 0;
            }
            return -1;
        }

        private static readonly string[] HelpSwitches = { "-?", "/?", "-h", "--help" };

        protected abstract void ShowUsage();

        public abstract int Run(string[] args);

        protected virtual void Cleanup()
        {
        }

        /// <summary>
        /// Keeps the console window open when the program runs under a debugger.
        /// </summary>
        protected virtual void PauseAtEnd()
        {
            if (Debugger.IsAttached)
            {
                Console.WriteLine("Press any key to continue...");
                Console.ReadKey(true);
            }
        }

        protected virtual int HandleException(Exception e)
        {
            Console.Error.WriteLine("Error: " + e.Message);
            return ExitCodeError;
        }
    }
}
