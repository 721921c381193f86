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
        /// Saves credentials for the host (new tokens a service handed out, say).
        /// </summary>
        void SaveCredentials(string host, string user, string password);

        /// <summary>
        /// Forgets the saved credentials of the dialog's host, so the user is asked again.
        /// </summary>
        void ClearCredentials();

        /// <summary>
        /// The destination's host ("host[:port]").
        /// </summary>
        string Host { get; }

        /// <summary>
        /// Whether the user logs in to the host with a user name and password rather than on the
        /// service's web page.
        /// </summary>
        bool BasicLogin { get; }

        /// <summary>
        /// Whether credentials for the host are saved.
        /// </summary>
        bool HasCredentials { get; }

        /// <summary>
        /// The type of the destination (its provider's DestinationType, e.g. "salesforce").
        /// </summary>
        string DestinationType { get; }

        /// <summary>
        /// Whether the destination is a sandbox of its service rather than the production one.
        /// </summary>
        bool IsSandbox { get; }

        /// <summary>
        /// Raised when what the panes have loaded from the server is to be loaded anew.
        /// </summary>
        event EventHandler CacheCleared;
    }
}
