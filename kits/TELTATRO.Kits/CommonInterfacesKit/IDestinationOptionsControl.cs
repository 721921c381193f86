namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The options pane a destination provider puts into the host's destination dialog.
    /// </summary>
    public interface IDestinationOptionsControl
    {
        /// <summary>
        /// Set by the dialog when credentials for the destination's host are (or are no longer)
        /// at hand; the pane then loads (or disables) what it shows from the server.
        /// </summary>
        bool HasCredentials { set; }
    }
}
