/*
 * Bridges the synchronous console entry point to an async body: Run blocks on TryRunAsync inside
 * an AsyncContext, TryRunAsync turns any exception into an exit code through HandleException, and
 * RunAsync handles init, the derived work, cleanup and the final pause.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TELTATRO.CoreKit;
using TELTATRO.ConsoleKit;
using Nito.AsyncEx;

namespace Cli.ConsoleAsyncKit {
    public abstract class AsyncConsoleApplication : ConsoleApplication {
        protected abstract Task<int> RunAsync(CancellationToken cancellationToken);

        public override int Run(string[] args) {
            return AsyncContext.Run(() => TryRunAsync(args));
        }

        public async Task<int> RunAsync(string[] args, CancellationToken cancellationToken) {
            var exitCode = 0;
            try {
                exitCode = base.Init(args);
                // A non-negative result from Init ends the run early; the finally block still runs
                // both cleanups, but PauseAtEnd is skipped.
                if (exitCode >= 0) {
                    return exitCode;
                }
                exitCode = await RunAsync(cancellationToken);
            } finally {
                // Synchronous cleanup runs before the async hook, and both run even when Init or
                // the body throws.
                Cleanup();
                await CleanupAsync();
            }
            PauseAtEnd();

            return exitCode;
        }

        public async Task<int> TryRunAsync(string[] args, CancellationToken cancellationToken) {
            int rc = 0;
            try {
                rc = await RunAsync(args, cancellationToken);
            } catch (Exception e) {
                rc = HandleException(e);
            }
            return rc;
        }

        public Task<int> TryRunAsync(string[] args) {
            return TryRunAsync(args, CancellationToken.None);
        }

        protected virtual Task CleanupAsync() {
            return Task.CompletedTask;
        }
    }
}
