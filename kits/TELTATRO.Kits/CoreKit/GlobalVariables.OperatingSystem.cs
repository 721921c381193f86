using System.Net.NetworkInformation;

namespace TELTATRO.CoreKit
{
    public static partial class GlobalVariables
    {
        /// <summary>
        /// Facts about the operating system the program runs on.
        /// </summary>
        public static OperatingSystemInfo OperatingSystem { get; } = new OperatingSystemInfo();

        public class OperatingSystemInfo
        {
            /// <summary>
            /// Whether a network connection (other than the loopback) is up.
            /// </summary>
            public bool IsConnectedToInternet()
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
        }
    }
}
