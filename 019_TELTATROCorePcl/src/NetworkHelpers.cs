/*
 * Resolves the local machine's name through DNS, blocking on the lookup, and returns one of its
 * IPv4 addresses as text.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace TELTATRO.CorePcl
{
    public class NetworkHelpers
    {
        public static string GetIPAddress()
        {
            IPHostEntry host;
            string addr = null;

            string s = Environment.GetEnvironmentVariable("COMPUTERNAME") ?? Environment.MachineName;
            host = Dns.GetHostEntryAsync(s).Result;

            // If several IPv4 addresses are listed the last one wins; if there are none, null is
            // returned.
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    addr = Convert.ToString(ip);
                }
            }
            return addr;
        }
    }
}
