namespace TELTATRO.AppKit.WebBrowser
{
    /// <summary>
    /// What a browser does with a page that asks to open in a new window.
    /// </summary>
    public enum BrowserPopupBehavior
    {
        /// <summary>
        /// The engine opens its own window.
        /// </summary>
        Default,

        /// <summary>
        /// The page opens in the same browser.
        /// </summary>
        SameWindow,

        /// <summary>
        /// The page opens in the system's web browser.
        /// </summary>
        ExternalBrowser
    }
}
