/*
 * Tray control that shows the application icon. On initialization it builds a process view model
 * from the first registered process-manager client, binds it as DataContext, and then loads the
 * active processes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.WpfKit;

namespace TELTATRO.ProcessManagerWpfKit
{
  /// <summary>
  /// Interaction logic for ProcessManagerSystemTray.xaml
  /// </summary>
  public partial class ProcessManagerSystemTray: UserControl
  {
    public ProcessManagerSystemTray()
    {
      InitializeComponent();
      _taskbarIcon.IconSource = WpfImageManager.LoadApplicationResource(WpfApplication.Shared.IconUrl);
      _taskbarIcon.ToolTipText = "TorbeTra Process Manager";
    }

    async void ProcessManagerSystemTray_Initialized(object sender, EventArgs e)
    {
      // First() throws if no service client implements IProcessManager.
      var pmvm = new ProcessManagerViewModel(
        TELTATRO.AppKit.Application.Shared.ServiceClients.OfType<IProcessManager>().First()
      );
      DataContext = pmvm;
      await pmvm.InitializeAsync();
    }
  }
}
