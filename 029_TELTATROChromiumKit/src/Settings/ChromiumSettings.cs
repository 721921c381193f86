using System;
using System.IO;
using CefSharp;

namespace TELTATRO.ChromiumKit.Settings
{
    /// <summary>
    /// Starts the Chromium engine once per process, before the first browser is made: its cache
    /// and log under the user's profile, then the certificate block list.
    /// </summary>
    public static class ChromiumSettings
    {
        public static bool IsInitialized => Cef.IsInitialized;

        /// <summary>
        /// Where the engine keeps its cache (cookies, local storage) and log.
        /// </summary>
        public static string Folder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorbeTra", "Catapult", "Chromium");

        public static void InitializeDefault()
        {
            if (Cef.IsInitialized)
                return;

            var settings = new CefSettings
            {
                CachePath = Path.Combine(Folder, "Cache"),
                LogFile = Path.Combine(Folder, "Chromium.log")
            };
            // The block list is loaded into a running engine, from the program's folder.
            if (Cef.Initialize(settings))
                CertificateBlockList.Load(AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
