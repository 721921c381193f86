using System;
using System.Threading.Tasks;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The process manager as its callers see it: it starts, lists and ends processes, and tells
    /// when one starts or ends.
    /// </summary>
    public interface IProcessManager : IDisposable
    {
        event EventHandler<ProcessChangedEventArgs> ProcessChanged;

        IProcessRunInfo CreateProcessRunInfo();

        /// <summary>
        /// Starts the process and returns its id.
        /// </summary>
        Task<int> StartProcessAsync(IProcessRunInfo processInfo);

        Task KillProcessAsync(int pid);

        Task<IProcessInfo[]> GetActiveProcessesAsync();
    }

    /// <summary>
    /// A process of the process manager that started (State Starting) or ended (Completing).
    /// </summary>
    public class ProcessChangedEventArgs : EventArgs
    {
        public IProcessInfo ProcessInfo { get; set; }
    }
}
