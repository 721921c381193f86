using System.Threading.Tasks;
using TELTATRO.CoreKit;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// A program with a WPF user interface, run by WpfMain: its title, whether its main window
    /// shows, and its icon.
    /// </summary>
    public abstract class WpfApplication : TELTATRO.AppKit.Application
    {
        public static new WpfApplication Shared => TELTATRO.AppKit.Application.Shared as WpfApplication;

        public abstract string Title { get; }

        /// <summary>
        /// Whether the main window shows; a program without one runs until it shuts down.
        /// </summary>
        public virtual bool DisplayWindow => true;

        /// <summary>
        /// Whether a splash screen shows while the program starts (none ships with this build).
        /// </summary>
        public bool RunSplash { get; set; } = true;

        /// <summary>
        /// The program's icon, shipped in the build output's resources.
        /// </summary>
        public virtual IUrl IconUrl => new Url("resources:Images/Application.ico");

        private bool _wpfShutdown;

        /// <summary>
        /// Closes the services, then ends the WPF application (once).
        /// </summary>
        public override async Task ShutdownAsync()
        {
            await base.ShutdownAsync();
            var current = System.Windows.Application.Current;
            if (current == null || _wpfShutdown)
                return;
            _wpfShutdown = true;
            current.Dispatcher.Invoke(() => current.Shutdown());
        }
    }
}
