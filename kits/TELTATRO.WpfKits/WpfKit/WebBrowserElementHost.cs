using System.Windows.Forms.Integration;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// The element host that places a WPF browser in a Windows Forms control; browser providers
    /// find the browser they placed by this type.
    /// </summary>
    public class WebBrowserElementHost : ElementHost
    {
    }
}
