using System;

using B3.AppKit;
using B3.CommonInterfacesKit;
using B3.CoreKit;
using B3.WpfKit;

namespace App.ProcessManager
{
    class MainApp
    {
        [STAThread]
        public static void Main()
        {
            // Hands the application object to the shared WPF entry point, which needs an STA
            // thread.
            WpfMain.Run<WpfApp, MainWindow>(new ProcessManagerApplication());
        }
    }
}
