/*
 * Entry point that passes a new ProcessManagerApplication to WpfMain.Run on a single-threaded
 * apartment thread.
 */
using System;

using TELTATRO.AppKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;

namespace App.ProcessManager
{
    class MainApp
    {
        [STAThread]
        public static void Main()
        {
            WpfMain.Run<WpfApp, MainWindow>(new ProcessManagerApplication());
        }
    }
}
