using System.Windows;
using TELTATRO.WpfKit;

namespace App.ProcessManager
{
    /// <summary>
    /// The process manager's main window, made by WpfMain once the services have started: it
    /// holds the tray icon (034), which lists the processes through the registered client.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = WpfApplication.Shared.Title;
        }
    }
}
