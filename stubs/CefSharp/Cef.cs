// Stands in for CefSharp's Cef class and CefSettings (CefSharp.Core): starting the engine once per
// process with its settings, its UI thread's task factory and the shared cookie store. No
// Chromium engine is behind it: Initialize only records that it ran, and the cookie store is
// empty.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CefSharp
{
    public class CefSettings
    {
        public string CachePath { get; set; }

        public string LogFile { get; set; }
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static TaskFactory UIThreadTaskFactory { get; } = new TaskFactory();

        public static bool Initialize(CefSettings settings)
        {
            if (IsInitialized)
                return false;
            IsInitialized = true;
            return true;
        }

        public static ICookieManager GetGlobalCookieManager()
        {
            return new CookieManager();
        }

        private class CookieManager : ICookieManager
        {
            public Task<List<Cookie>> VisitAllCookiesAsync()
            {
                return Task.FromResult(new List<Cookie>());
            }

            public Task<int> DeleteCookiesAsync(string url = null, string name = null)
            {
                return Task.FromResult(0);
            }
        }
    }

    public interface ICookieManager
    {
        Task<List<Cookie>> VisitAllCookiesAsync();

        Task<int> DeleteCookiesAsync(string url = null, string name = null);
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
        public DateTime? Expires { get; set; }
        public bool HttpOnly { get; set; }
    }
}
