namespace TELTATRO.WpfKit
{
    /// <summary>
    /// The WPF application object of a WpfApplication program, as WpfMain runs it.
    /// </summary>
    public class WpfApp : System.Windows.Application
    {
    }
}
