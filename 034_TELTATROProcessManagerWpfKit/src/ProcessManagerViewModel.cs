/*
 * Shows the processes reported by a process manager as a bindable list and handles the commands
 * that act on them. The constructor subscribes to change events, and InitializeAsync loads the
 * current processes. Later Starting and Completing events add or remove entries on the UI thread.
 * Dispose unsubscribes.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Diagnostics;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.ProcessManagerWpfKit
{
  public class ProcessManagerViewModel: ViewModelBase, IResponderAsync, IDisposable
  {
    IProcessManager _processManager;

    ObservableCollection<ProcessViewModel> _activeProcesses;
    /// <summary>
    /// Created on first access, so the getter never returns null.
    /// </summary>
    public ObservableCollection<ProcessViewModel> ActiveProcesses
    {
      get
      {
        if (_activeProcesses == null)
        {
          _activeProcesses = new ObservableCollection<ProcessViewModel>();
        }
        return _activeProcesses;
      }
    }

    public ProcessManagerViewModel(IProcessManager wrapper)
    {
      if (wrapper != null)
      {
        _processManager = wrapper;
        _processManager.ProcessChanged += ProcessManager_ProcessChanged;
      }
    }

    public async Task InitializeAsync() {
      // Call this once after construction, because a second call appends every listed process
      // again.
      foreach (var pi in await _processManager.GetActiveProcessesAsync())
      {
        ActiveProcesses.Add(new ProcessViewModel(pi.Id, pi.Title, pi.Url));
      }
    }

    async void ProcessManager_ProcessChanged(object sender, ProcessChangedEventArgs e)
    {
      // Change events may arrive off the UI thread. A collection bound to WPF controls must be
      // changed on the dispatcher thread, so the update runs there.
      await System.Windows.Application.Current.Dispatcher.BeginInvoke(
        new System.Action(() =>
        {
          IProcessInfo pi = e.ProcessInfo;
          // Any other state leaves the list unchanged.
          switch (pi.State)
          {
            case ProcessStateType.Starting:
              ActiveProcesses.Add(new ProcessViewModel(pi.Id, pi.Title, pi.Url));
              break;
            case ProcessStateType.Completing:
              // Removes every entry whose Pid matches, so duplicate entries for one id all
              // disappear.
              ActiveProcesses.RemoveAll(pvm => pvm.Pid == pi.Id);
              break;
          }
        })
      );
    }

    public void Dispose()
    {
      _processManager.ProcessChanged -= ProcessManager_ProcessChanged;
    }

    #region IResponder

    public IResponder GetFirstResponder()
    {
      return this;
    }
    public IResponder GetNextResponder()
    {
      return null;
    }

    public void UpdateUI()
    {
    }
    #endregion

    #region IResponder commands
    /// <summary>
    /// Dispatches the two per-process commands and returns false for any other command.
    /// </summary>
    public Boolean OnCommand(CommandContext cc)
    {
      if (cc.Command is ProcessManagerViewProcessCommand)
      {
        return OnProcessManagerViewProcessCommand(cc);
      }
      if (cc.Command is ProcessManagerEndProcessCommand)
      {
        return OnProcessManagerEndProcessCommand(cc);
      }
      return false;
    }

    /// <summary>
    /// Enables File Exit and returns false for every other command.
    /// </summary>
    public Boolean OnUpdateCommand(CommandContext cc)
    {
      if (cc.Command is FileExitCommand)
      {
        cc.Enabled = true;
        return true;
      }
      return false;
    }

    public async Task<Boolean> OnCommandAsync(CommandContext cc)
    {
      if (cc.Command is FileExitCommand)
      {
        return await OnFileExitCommandAsync(cc);
      }
      return false;
    }
    public Boolean OnProcessManagerViewProcessCommand(CommandContext cc)
    {
      ProcessViewModel pvm = cc.Argument as ProcessViewModel;
      // The same method answers both the enabled-state query and execution, branching on InUpdate.
      if (cc.InUpdate)
      {
        // Enabled only when the argument is a process view model with a non-empty Url.
        cc.Enabled = !String.IsNullOrEmpty(pvm?.Url);
        return true;
      }
      Process.Start(pvm.Url);
      return true;
    }

    public Boolean OnProcessManagerEndProcessCommand(CommandContext cc)
    {
      ProcessViewModel pvm = cc.Argument as ProcessViewModel;
      if (cc.InUpdate)
      {
        // A missing argument or a Pid of -1 or lower disables the command.
        cc.Enabled = pvm != null && pvm.Pid > -1;
        return true;
      }
      // The entry stays in the list here and leaves only when a Completing change event arrives.
      _processManager.KillProcessAsync(pvm.Pid);
      return true;
    }

    /// <summary>
    /// Always enabled, and execution awaits application shutdown.
    /// </summary>
    public async Task<Boolean> OnFileExitCommandAsync(CommandContext cc)
    {
      if (cc.InUpdate)
      {
        cc.Enabled = true;
        return true;
      }
      await TELTATRO.AppKit.Application.Shared?.ShutdownAsync();
      return true;
    }

    #endregion
  }
}
