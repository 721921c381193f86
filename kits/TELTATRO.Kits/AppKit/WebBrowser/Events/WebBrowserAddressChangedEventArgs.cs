/*
 * Carries the new address of an AddressChanged event; NewUri parses it afresh on every read, so a
 * null or non-absolute address makes reading it throw.
 */
using System;

namespace TELTATRO.AppKit.WebBrowser.Events
{
    public delegate void WebBrowserAddressChangedEventHandler(object sender, WebBrowserAddressChangedEventArgs e);

    /// <summary>
    /// The browser's address before and after it changed.
    /// </summary>
    public class WebBrowserAddressChangedEventArgs : EventArgs
    {
        private readonly string _newAddress;

        public WebBrowserAddressChangedEventArgs(string oldAddress, string newAddress)
        {
            _newAddress = newAddress;
        }

        public Uri NewUri => new Uri(_newAddress);
    }
}
