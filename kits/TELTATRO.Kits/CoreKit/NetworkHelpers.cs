using System;
using System.Net.Sockets;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Network checks, built on CorePcl's NetworkHelpers.
    /// </summary>
    public class NetworkHelpers : TELTATRO.CorePcl.NetworkHelpers
    {
        /// <summary>
        /// Milliseconds a connection attempt may take before the host counts as unavailable.
        /// </summary>
        public static int Timeout { get; set; } = 5000;

        /// <summary>
        /// Whether a TCP connection can be opened to "host" or "host:port" (HTTPS's port 443 when
        /// none is given); a name that does not resolve counts as unavailable.
        /// </summary>
        public static bool IsHostAvailable(string host)
        {
            if (string.IsNullOrEmpty(host))
                return false;
            string name = host;
            int port = 443;
            int colon = host.LastIndexOf(':');
            if (colon > 0 && !host.EndsWith("]") && int.TryParse(host.Substring(colon + 1), out var p))
            {
                name = host.Substring(0, colon);
                port = p;
            }

            try
            {
                using (var client = new TcpClient())
                {
                    var connect = client.ConnectAsync(name.Trim('[', ']'), port);
                    return connect.Wait(Timeout) && client.Connected;
                }
            }
            catch (AggregateException)
            {
                return false;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
