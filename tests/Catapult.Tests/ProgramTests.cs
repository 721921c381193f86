/*
 * Checks the exit codes and console text of Program for help, for no arguments and for an unknown
 * command. It also checks the run lifecycle of AsyncConsoleApplication through Recorder, a
 * subclass that records which overrides ran. These tests show that the work's result becomes the
 * exit code and that an early end from argument handling skips the work. Both cleanups run in
 * every case, even when the work throws.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cli.Catapult;
using Cli.ConsoleAsyncKit;
using Xunit;

namespace Catapult.Tests
{
    [Collection("Console")]
    public class ProgramTests
    {
        [Fact]
        public void HelpListsTheCommands()
        {
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(0, new Program().Run(new[] { "help" }));
                Assert.Contains("help", console.Out);
                Assert.Contains("Usage: catapult", console.Out);
            }
        }

        [Fact]
        public void NoArgumentsShowTheUsageWithoutRunningACommand()
        {
            using (var console = new ConsoleOutput())
            {
                Assert.Equal(0, new Program().Run(new string[0]));
                Assert.Contains("Usage: catapult", console.Out);
            }
        }

        [Fact]
        public void UnknownCommandIsAnErrorWithANonZeroExitCode()
        {
            using (var console = new ConsoleOutput())
            {
                // Any non-zero code counts as failure here, and the message repeats the unknown
                // words joined by a space.
                Assert.NotEqual(0, new Program().Run(new[] { "no-such-command", "x" }));
                Assert.Contains("Unknown command 'no-such-command x'", console.Error);
            }
        }

        private class Recorder : AsyncConsoleApplication
        {
            /// <summary>
            /// Work returns 7 by default, so an exit code of 7 shows that the result came from
            /// RunAsync.
            /// </summary>
            public Func<Task<int>> Work = () => Task.FromResult(7);
            public bool Ran, CleanedUp, CleanedUpAsync;

            protected override async Task<int> RunAsync(CancellationToken cancellationToken)
            {
                Ran = true;
                return await Work();
            }

            protected override void Cleanup() { CleanedUp = true; }
            protected override Task CleanupAsync() { CleanedUpAsync = true; return Task.CompletedTask; }
            /// <summary>
            /// ShowUsage does nothing here, so --help prints nothing in these tests.
            /// </summary>
            protected override void ShowUsage() { }
        }

        [Fact]
        public void InitEndingTheRunEarlySkipsTheWorkButCleansUp()
        {
            var app = new Recorder();
            // --help ends the run with 0 before RunAsync is called, yet Cleanup and CleanupAsync
            // both still run.
            Assert.Equal(0, app.Run(new[] { "--help" }));
            Assert.False(app.Ran);
            Assert.True(app.CleanedUp && app.CleanedUpAsync);
        }

        [Fact]
        public void WorkResultIsTheExitCode()
        {
            var app = new Recorder();
            Assert.Equal(7, app.Run(new[] { "go" }));
            Assert.True(app.Ran && app.CleanedUp && app.CleanedUpAsync);
        }

        [Fact]
        public void CleanupRunsWhenTheWorkThrowsAndTheErrorBecomesTheExitCode()
        {
            // Task.Yield makes the exception come after the first await, from the continuation,
            // rather than synchronously from Work.
            var app = new Recorder { Work = async () => { await Task.Yield(); throw new InvalidOperationException("broken"); } };
            using (var console = new ConsoleOutput())
            {
                // The exception turns into exit code 1, and its message is written to the error
                // stream.
                Assert.Equal(1, app.Run(new[] { "go" }));
                Assert.Contains("broken", console.Error);
            }
            Assert.True(app.CleanedUp && app.CleanedUpAsync);
        }
    }
}
