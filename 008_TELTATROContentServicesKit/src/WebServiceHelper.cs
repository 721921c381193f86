/*
 * Fetches a URL through RestWrapper and, if a JSON path is given, extracts that token as text. The
 * Try variants catch every exception and return false or null instead. ContentServicesManager
 * relies on this to treat an unreachable server as not running.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using TELTATRO.CoreKit;

namespace TELTATRO.ContentServicesKit
{
    public static class WebServiceHelper
    {
        public static async Task<bool> TryAssertResponseAsync(string url, string expectedResult, string jsonPath = null)
        {
            try
            {
                return await AssertResponseAsync(url, expectedResult, jsonPath);
            }
            catch
            {
                return false;
            }
        }

        public static async Task<bool> AssertResponseAsync(string url, string expectedResult, string jsonPath = null)
        {
            using (var client = new RestWrapper(url))
            {
                var result = await GetResponseAsync(url, jsonPath);
                // This is exact, case-sensitive string equality. For example, a trailing newline
                // in the body makes the result false.
                if (result == expectedResult)
                    return true;
            }

            return false;
        }

        public static async Task<string> TryGetResponseAsync(string url, string jsonPath = null)
        {
            try
            {
                return await GetResponseAsync(url, jsonPath);
            }
            catch
            {
                return null;
            }
        }

        public static async Task<string> GetResponseAsync(string url, string jsonPath = null)
        {
            using (var client = new RestWrapper(url))
            {
                var result = await client.GetData(url);
                // Without jsonPath the raw body is returned unchanged. With one, the body must
                // parse as a JSON object. If no token matches, SelectToken returns null and
                // ToString throws, which the Try wrappers turn into null or false.
                if (jsonPath != null)
                {
                    var jObject = JObject.Parse(result);
                    result = jObject.SelectToken(jsonPath).ToString();
                }

                return result;
            }
        }
    }
}
