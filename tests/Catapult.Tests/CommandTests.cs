using System;
using System.IO;
using Cli.Catapult;
using TELTATRO.CoreKit;

namespace Catapult.Tests
{
    /// <summary>
    /// Tests that run the program's commands.
    /// </summary>
    public abstract class CommandTests
    {
        /// <summary>
        /// Runs the program with the arguments; its exit code and what it wrote.
        /// </summary>
        protected static (int ExitCode, string Out, string Error) Run(params string[] args)
        {
            using (var console = new ConsoleOutput())
                return (new Program().Run(args), console.Out, console.Error);
        }
    }

    /// <summary>
    /// Tests of a publishing destination: a folder of their own (named after the test class)
    /// holds the registry, so the password safe the logins fill; it goes afterwards.
    /// </summary>
    public abstract class DestinationTests : CommandTests, IDisposable
    {
        protected readonly string _folder;
        private readonly string _registryFolder = Registry.Folder;

        protected DestinationTests()
        {
            _folder = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            Registry.Folder = Path.Combine(_folder, "Registry");
        }

        public void Dispose()
        {
            Registry.Folder = _registryFolder;
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A copy of the sample Samples/<paramref name="name"/> in the test's folder.
        /// </summary>
        protected string CopySample(string name)
        {
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", name);
            string target = Path.Combine(_folder, "Sample");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(target, file.Substring(sample.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }
    }
}
