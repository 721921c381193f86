/*
 * Tests the process manager from three sides: through the client that
 * Application.AcquireProcessManagerAsync returns, directly on ProcessManagerService, and through a
 * ProcessManagerClient that connects before any ProcessManagerServiceHost is open. The processes
 * started are the sleep and true commands, so the machine must provide them. Each test ends
 * whatever it starts. The helpers read the active ids from the service, wait for change events of
 * one process and ask the operating system whether a pid is alive.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Service.ProcessManager;
using Service.ProcessManager.Api;
using Service.ProcessManager.Client;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using Xunit;

namespace Catapult.Tests
{
    /// <summary>
    /// The process manager: its service, 018's client and Application.AcquireProcessManagerAsync.
    /// The tests share the configured address, so they run one at a time (the Console collection)
    /// and want no other process manager running on this machine.
    /// </summary>
    [Collection("Console")]
    public class ProcessManagerTests
    {
        [Fact]
        public async Task AClientStartsListsHearsOfAndKillsAProcess()
        {
            var application = new Application();
            try
            {
                using (var processManager = await application.AcquireProcessManagerAsync())
                {
                    // Events are queued in a blocking collection so the test thread can wait for
                    // each one with a timeout instead of racing the event.
                    var changes = new BlockingCollection<IProcessInfo>();
                    processManager.ProcessChanged += (sender, e) => changes.Add(e.ProcessInfo);

                    var runInfo = processManager.CreateProcessRunInfo();
                    runInfo.FileName = "sleep";
                    runInfo.Arguments = "30";
                    runInfo.Title = "sleeper";
                    // The Url is only carried along with the process, and the test checks that it
                    // comes back unchanged in the active list.
                    runInfo.Url = "http://127.0.0.1:1/";
                    int pid = await processManager.StartProcessAsync(runInfo);

                    var started = NextChange(changes, pid);
                    Assert.Equal(ProcessStateType.Starting, started.State);
                    Assert.Equal("sleeper", started.Title);
                    Assert.Contains(await processManager.GetActiveProcessesAsync(), p => p.Id == pid && p.Url == "http://127.0.0.1:1/");

                    await processManager.KillProcessAsync(pid);
                    // Killing the process raises a Completing change and removes it from the
                    // active list, and the operating system no longer sees the pid running.
                    Assert.Equal(ProcessStateType.Completing, NextChange(changes, pid).State);
                    Assert.DoesNotContain(await processManager.GetActiveProcessesAsync(), p => p.Id == pid);
                    Assert.False(IsRunning(pid));
                }
            }
            finally
            {
                // Shutdown runs even when an assertion fails, so the acquired process manager does
                // not outlive this test.
                await application.ShutdownAsync();
            }
        }

        [Fact]
        public void TheServiceListsItsRunningProcessesAndEndsOnlyTheAttachedOnesWithItself()
        {
            var service = new ProcessManagerService();
            // true exits at once, child is attached to the service's lifetime, and other is not
            // attached.
            int brief = service.StartProcess(new ProcessRunInfo { FileName = "true" });
            int child = service.StartProcess(new ProcessRunInfo { FileName = "sleep", Arguments = "30", AttachToParent = true });
            int other = service.StartProcess(new ProcessRunInfo { FileName = "sleep", Arguments = "30", Title = "other" });
            try
            {
                // The finished process must leave the active list within five seconds, while the
                // sleeping child stays listed.
                Assert.True(SpinWait.SpinUntil(() => !Active(service).Contains(brief), 5000));
                Assert.Contains(child, Active(service));

                // Disposing the service ends only the attached child, and other keeps running and
                // stays listed.
                service.Dispose();
                Assert.False(IsRunning(child));
                Assert.Equal(new[] { other }, Active(service));
                Assert.True(IsRunning(other));

                // Killing an id the service does not know neither throws nor touches other.
                service.KillProcess(12345678);
                Assert.True(IsRunning(other));
            }
            finally
            {
                service.KillProcess(other);
            }
            Assert.False(IsRunning(other));
            Assert.Empty(Active(service));
        }

        [Fact]
        public async Task TheClientRetriesConnectingUntilTheServiceIsUp()
        {
            using (var client = new ProcessManagerClient())
            {
                // The connect starts before any host exists and must still be pending after 1.5
                // seconds, which means it is retrying rather than failing.
                var connecting = client.ConnectAsync();
                await Task.Delay(1500);
                Assert.False(connecting.IsCompleted);

                var host = new ProcessManagerServiceHost();
                host.Open();
                try
                {
                    // Once the host is open the pending connect completes, and the fresh service
                    // reports no processes.
                    await connecting;
                    Assert.Empty(await client.GetActiveProcessesAsync());
                }
                finally
                {
                    host.Close();
                }
            }
        }

        private static int[] Active(ProcessManagerService service)
        {
            return service.GetActiveProcesses().Cast<IProcessInfo>().Select(p => p.Id).ToArray();
        }

        /// <summary>
        /// Returns the next change for pid and skips the changes of other processes. Each take
        /// waits up to five seconds, so the exception comes only after five seconds with no change
        /// at all.
        /// </summary>
        private static IProcessInfo NextChange(BlockingCollection<IProcessInfo> changes, int pid)
        {
            while (changes.TryTake(out var change, 5000))
            {
                if (change.Id == pid)
                    return change;
            }
            throw new TimeoutException("No change of process " + pid + ".");
        }

        /// <summary>
        /// GetProcessById throws ArgumentException when no process has that id, which counts as not
        /// running, and a process that has exited counts as not running too.
        /// </summary>
        internal static bool IsRunning(int pid)
        {
            try
            {
                return !Process.GetProcessById(pid).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
