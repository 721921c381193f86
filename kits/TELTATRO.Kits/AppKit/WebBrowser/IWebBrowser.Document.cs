namespace TELTATRO.AppKit.WebBrowser
{
    public partial interface IWebBrowser
    {
        /// <summary>
        /// The address shown; setting it goes there.
        /// </summary>
        string Address { get; set; }

        /// <summary>
        /// The HTML shown; setting it shows that page.
        /// </summary>
        string DocumentText { get; set; }
    }
}
