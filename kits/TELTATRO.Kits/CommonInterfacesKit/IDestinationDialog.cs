using System;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The host's destination dialog as an options pane sees it: where it gets the saved
    /// credentials of a host.
    /// </summary>
    public interface IDestinationDialog
    {
        /// <summary>
        /// Raised when the credentials the dialog hands out have changed (a login or a logout).
        /// </summary>
        event EventHandler CredentialsChanged;

        /// <summary>
        /// The saved credentials for the host; null when there are none.
        /// </summary>
        void GetCredentials(string host, out string user, out string password);

        /// <summary>
        /// Forgets the saved credentials of the dialog's host, so the user is asked again.
        /// </summary>
        void ClearCredentials();
    }
}
