using System;
using System.Windows;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// The entry of a WPF program: on an STA thread, runs the WPF application TApp; at its
    /// start the program's services start and its main window TWindow is made (and shown when
    /// the program displays one); when the WPF application ends, the services close.
    /// </summary>
    public static class WpfMain
    {
        public static int Run<TApp, TWindow>(WpfApplication application)
            where TApp : System.Windows.Application, new()
            where TWindow : Window, new()
        {
            var app = new TApp
            {
                ShutdownMode = application.DisplayWindow ? ShutdownMode.OnMainWindowClose : ShutdownMode.OnExplicitShutdown
            };
            app.Startup += async (sender, e) =>
            {
                await application.StartAsync();
                var window = new TWindow();
                app.MainWindow = window;
                if (application.DisplayWindow)
                    window.Show();
            };
            app.Exit += async (sender, e) => await application.ShutdownAsync();
            return app.Run();
        }
    }
}
