using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using Service.ProcessManager.Api;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.WcfKit;

namespace Service.ProcessManager
{
    /// <summary>
    /// Starts processes for its clients, keeps the list of those still running and tells its
    /// subscribers when one starts or ends. A process started with AttachToParent is a child of the
    /// process manager: it ends when the service is disposed (its host closed). Its clients, on this
    /// machine, are told why a call failed (a program that cannot be started).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
    public class ProcessManagerService : PubSubService<IProcessManagerEvents>, IProcessManagerService, IDisposable
    {
        private readonly Dictionary<int, RunningProcess> _processes = new Dictionary<int, RunningProcess>();

        private class RunningProcess
        {
            public Process Process;
            public ProcessInfo Info;
            public bool AttachToParent;
        }

        public int StartProcess(object processInfo)
        {
            var runInfo = new ProcessRunInfo((IProcessRunInfo)processInfo);
            var process = new Process { StartInfo = runInfo.ToProcessStartInfo(), EnableRaisingEvents = true };
            process.Exited += (sender, e) => OnExited(process);

            ProcessInfo info;
            // The process joins the list before its Exited handler can look for it.
            lock (_processes)
            {
                process.Start();
                info = new ProcessInfo { Id = process.Id, Title = runInfo.Title, Url = runInfo.Url, State = ProcessStateType.Starting };
                _processes[info.Id] = new RunningProcess { Process = process, Info = info, AttachToParent = runInfo.AttachToParent };
            }

            Publish(events => events.ProcessChanged(info));
            return info.Id;
        }

        public void KillProcess(int pid)
        {
            RunningProcess running;
            lock (_processes)
            {
                if (!_processes.TryGetValue(pid, out running))
                    return;
            }
            Kill(running.Process);
        }

        public object[] GetActiveProcesses()
        {
            lock (_processes)
            {
                return _processes.Values.Select(p => (object)p.Info).ToArray();
            }
        }

        /// <summary>
        /// Ends the attached child processes; the others go on without the process manager.
        /// </summary>
        public void Dispose()
        {
            List<RunningProcess> children;
            lock (_processes)
            {
                children = _processes.Values.Where(p => p.AttachToParent).ToList();
            }
            foreach (var child in children)
                Kill(child.Process);
        }

        private void OnExited(Process process)
        {
            RunningProcess running;
            lock (_processes)
            {
                running = _processes.Values.FirstOrDefault(p => p.Process == process);
                if (running == null)
                    return;
                _processes.Remove(running.Info.Id);
            }

            var info = new ProcessInfo { Id = running.Info.Id, Title = running.Info.Title, Url = running.Info.Url, State = ProcessStateType.Completing };
            Publish(events => events.ProcessChanged(info));
        }

        /// <summary>
        /// Ends the process and, once it has ended, takes it off the list (its Exited event may
        /// come later, and then finds it gone).
        /// </summary>
        private void Kill(Process process)
        {
            try
            {
                process.Kill();
            }
            catch (InvalidOperationException)
            {
                // It has ended already.
            }
            if (process.WaitForExit(5000))
                OnExited(process);
        }
    }
}
