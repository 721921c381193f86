using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A small REST client for one service address: GetData reads a resource's body as text. A
    /// reply that is not a success status throws an HttpRequestException.
    /// </summary>
    public class RestWrapper : IDisposable
    {
        private readonly HttpClient _client;

        public RestWrapper(string baseUrl)
        {
            _client = new HttpClient();
            if (Uri.TryCreate(baseUrl, UriKind.Absolute, out var uri))
                _client.BaseAddress = uri;
        }

        /// <summary>
        /// GETs the URL (absolute, or relative to the service address) and returns the body.
        /// </summary>
        public async Task<string> GetData(string url)
        {
            using (var response = await _client.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
