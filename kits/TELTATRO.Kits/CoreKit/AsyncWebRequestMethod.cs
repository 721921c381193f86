using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// One request to an endpoint with one method. The result type R is decoded from the reply
    /// with the root's codec; an empty reply gives default(R). A reply with an error status
    /// becomes the exception CreateExceptionAsync makes; a network failure stays an
    /// HttpRequestException.
    /// </summary>
    public interface IAsyncWebRequestMethod
    {
        Task InvokeAsync();

        Task<R> InvokeAsync<R>();

        /// <summary>
        /// Sends a form-encoded body ("a=1&amp;b=2").
        /// </summary>
        Task<R> InvokeAsync<R>(string formEncodedBody);

        /// <summary>
        /// Sends the content as it is (a FormUrlEncodedContent, say).
        /// </summary>
        Task<R> InvokeAsync<R>(HttpContent content);

        /// <summary>
        /// Sends the item encoded with the root's codec.
        /// </summary>
        Task<R> InvokeAsync<R, I>(I item);

        /// <summary>
        /// Sends the item encoded with the root's codec and decodes the reply as the same type.
        /// </summary>
        Task<I> InvokeAsync<I>(I item);

        /// <summary>
        /// Sends a file: as multipart/form-data with the parameters as fields, or, when the
        /// parameter "NoMultiPart" is "True", as the raw body.
        /// </summary>
        Task<R> InvokeAsync<R>(IUrl file, Dictionary<string, string> parameters);
    }

    public class AsyncWebRequestMethod : IAsyncWebRequestMethod
    {
        public WebRequestEndpoint RequestEndpoint { get; set; }

        public string Method { get; set; }

        protected WebRequestRoot Root => RequestEndpoint.Root;

        public async Task InvokeAsync()
        {
            using (await SendAsync(null))
            {
            }
        }

        public Task<R> InvokeAsync<R>()
        {
            return SendAndDecodeAsync<R>(null);
        }

        public Task<R> InvokeAsync<R>(string formEncodedBody)
        {
            return SendAndDecodeAsync<R>(new StringContent(formEncodedBody ?? string.Empty, Encoding.UTF8, "application/x-www-form-urlencoded"));
        }

        public Task<R> InvokeAsync<R>(HttpContent content)
        {
            return SendAndDecodeAsync<R>(content);
        }

        public Task<R> InvokeAsync<R, I>(I item)
        {
            return SendAndDecodeAsync<R>(Encode(item));
        }

        public Task<I> InvokeAsync<I>(I item)
        {
            return SendAndDecodeAsync<I>(Encode(item));
        }

        public Task<R> InvokeAsync<R>(IUrl file, Dictionary<string, string> parameters)
        {
            var bytes = new ByteArrayContent(File.ReadAllBytes(file.ToFileSystemPath()));
            bytes.Headers.ContentType = new MediaTypeHeaderValue(GetMediaType(file));
            if (parameters != null && parameters.TryGetValue("NoMultiPart", out var noMultiPart) && string.Equals(noMultiPart, bool.TrueString, StringComparison.OrdinalIgnoreCase))
                return SendAndDecodeAsync<R>(bytes);

            var multipart = new MultipartFormDataContent();
            if (parameters != null)
            {
                foreach (var parameter in parameters.Where(p => p.Key != "NoMultiPart"))
                    multipart.Add(new StringContent(parameter.Value ?? string.Empty), parameter.Key);
            }
            multipart.Add(bytes, "file", file.GetFileNameAndExtension());
            return SendAndDecodeAsync<R>(multipart);
        }

        /// <summary>
        /// The exception for a reply with an error status; clients override it to read their
        /// services' error bodies.
        /// </summary>
        protected virtual Task<HttpWebException> CreateExceptionAsync(HttpResponseMessage response)
        {
            return Task.FromResult(new HttpWebException(response));
        }

        private HttpContent Encode<I>(I item)
        {
            var content = new ByteArrayContent(Root.Encoder.Encode(item));
            content.Headers.ContentType = new MediaTypeHeaderValue(Root.Encoder.ContentType) { CharSet = "utf-8" };
            return content;
        }

        private async Task<R> SendAndDecodeAsync<R>(HttpContent content)
        {
            using (var response = await SendAsync(content))
            {
                var body = await response.Content.ReadAsByteArrayAsync();
                return Root.Encoder.Decode<R>(body);
            }
        }

        private async Task<HttpResponseMessage> SendAsync(HttpContent content)
        {
            var request = new HttpRequestMessage(new HttpMethod(Method), RequestEndpoint.Uri) { Content = content };
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(Root.Encoder.ContentType));
            foreach (var header in Root.RequestHeaders)
                request.Headers.TryAddWithoutValidation(HeaderName(header.Key), header.Value);
            foreach (var header in Root.CustomRequestHeaders)
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);

            var response = await Root.HttpClient.SendAsync(request);
            var headers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var header in response.Headers.Concat(response.Content.Headers))
                headers[header.Key] = header.Value.ToArray();
            Root.ResponseHeaders = headers;

            if (!response.IsSuccessStatusCode)
            {
                var exception = await CreateExceptionAsync(response);
                throw exception;
            }
            return response;
        }

        /// <summary>
        /// "ContentType" becomes "Content-Type".
        /// </summary>
        private static string HeaderName(HttpRequestHeader header)
        {
            var name = header.ToString();
            var builder = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]))
                    builder.Append('-');
                builder.Append(name[i]);
            }
            return builder.ToString();
        }

        private static string GetMediaType(IUrl file)
        {
            switch (file.Extension.ToLowerInvariant())
            {
                case "png": return "image/png";
                case "jpg":
                case "jpeg": return "image/jpeg";
                case "gif": return "image/gif";
                case "svg": return "image/svg+xml";
                case "htm":
                case "html": return "text/html";
                case "xml": return "application/xml";
                case "pdf": return "application/pdf";
                case "zip": return "application/zip";
                case "txt": return "text/plain";
                default: return "application/octet-stream";
            }
        }
    }
}
