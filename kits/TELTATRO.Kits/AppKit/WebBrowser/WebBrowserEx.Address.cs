/*
 * Maps IWebBrowser.Address onto the Windows Forms Url and Navigate.
 */
namespace TELTATRO.AppKit.WebBrowser
{
    public partial class WebBrowserEx
    {
        public string Address
        {
            get { return Url?.ToString(); }
            set { Navigate(value); }
        }
    }
}
