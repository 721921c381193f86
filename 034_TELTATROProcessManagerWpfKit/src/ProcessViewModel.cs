/*
 * Holds immutable display data for one process.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using TELTATRO.CoreKit;

namespace TELTATRO.ProcessManagerWpfKit
{
  public class ProcessViewModel
  {
    public Int32 Pid { get; }
    public String Title { get; }
    public String Url { get; }

    /// <summary>
    /// Built anew on each read: a non-null Url adds Open Portal and a separator before End Process.
    /// </summary>
    public CompositeCollection Commands
    {
      get
      {
        var cc = new CompositeCollection();
        if (Url != null)
        {
          cc.Add(new ProcessManagerViewProcessCommand());
          cc.Add(new Separator());
        }
        cc.Add(new ProcessManagerEndProcessCommand());
        return cc;
      }
    }

    public ProcessViewModel(Int32 pid, String title, String url)
    {
      Pid = pid;
      // A null title falls back to the pid text, so pid 42 shows as "42".
      Title = title ?? pid.ToString();
      Url = url;
    }
  }
}
