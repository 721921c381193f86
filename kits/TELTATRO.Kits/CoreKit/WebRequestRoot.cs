using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Base of the REST clients: the service's root address, the headers every request carries
    /// (the token among them), the codec of the bodies, and the request pipeline
    /// <c>this[endpoint][Requests.X].InvokeAsync...</c>. Endpoints are paths below Root or
    /// absolute addresses; the headers of the last reply are kept in ResponseHeaders.
    /// </summary>
    public partial class WebRequestRoot : IDisposable
    {
        private HttpClient _httpClient;

        public IUrl Root { get; set; }

        public ICodec Encoder { get; set; } = Codecs.Json;

        public Dictionary<HttpRequestHeader, string> RequestHeaders { get; } = new Dictionary<HttpRequestHeader, string>();

        /// <summary>
        /// The headers (content headers included) of the last reply, by case-insensitive name.
        /// </summary>
        public Dictionary<string, string[]> ResponseHeaders { get; internal set; } = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The bearer token sent with every request; setting it replaces the Authorization header.
        /// </summary>
        public string Token
        {
            get { return GetAuthorization("Bearer "); }
            set { SetAuthorization(value == null ? null : "Bearer " + value); }
        }

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        protected internal HttpClient HttpClient => _httpClient ?? CreateHttpClient();

        public WebRequestEndpoint this[string endpoint] => new WebRequestEndpoint(this, endpoint);

        /// <summary>
        /// Makes the object that sends one request; clients override it to map their error replies.
        /// </summary>
        public virtual IAsyncWebRequestMethod CreateAsyncMethod(WebRequestEndpoint e, string m)
        {
            return new AsyncWebRequestMethod { RequestEndpoint = e, Method = m };
        }

        /// <summary>
        /// The calling method's [Endpoint] template with its {placeholders} replaced by the escaped
        /// arguments: a placeholder named like a parameter of that method by the argument in that
        /// parameter's place, the others in order; arguments beyond the placeholders are not used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string GetEndpoint(params object[] args)
        {
            MethodBase caller = FindCaller(new StackTrace().GetFrames());
            var attribute = caller?.GetCustomAttribute<EndpointAttribute>();
            if (attribute == null)
                throw new InvalidOperationException("The calling method has no [Endpoint] attribute.");

            int i = 0;
            var parameters = caller.GetParameters();
            return Regex.Replace(attribute.Endpoint, @"\{[^}]*\}", m =>
            {
                // A placeholder named like a parameter of the calling method takes that argument.
                var named = parameters.FirstOrDefault(p => "{" + p.Name + "}" == m.Value);
                int index = named != null ? named.Position : i++;
                if (args == null || index >= args.Length)
                    return m.Value;
                return Uri.EscapeDataString(Convert.ToString(args[index], System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty);
            });
        }

        /// <summary>
        /// The first frame above GetEndpoint, mapped from an async state machine's MoveNext back to
        /// the method that declares it.
        /// </summary>
        private static MethodBase FindCaller(StackFrame[] frames)
        {
            for (int f = 1; f < frames.Length; f++)
            {
                MethodBase method = frames[f].GetMethod();
                if (method == null || method.Name == nameof(GetEndpoint))
                    continue;
                if (method.Name == "MoveNext" && method.DeclaringType?.DeclaringType != null &&
                    typeof(IAsyncStateMachine).IsAssignableFrom(method.DeclaringType))
                {
                    Type machine = method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericTypeDefinition() : method.DeclaringType;
                    const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
                    MethodInfo declared = method.DeclaringType.DeclaringType.GetMethods(all)
                        .FirstOrDefault(m => m.GetCustomAttribute<AsyncStateMachineAttribute>()?.StateMachineType == machine);
                    if (declared != null)
                        return declared;
                }
                return method;
            }
            return null;
        }

        internal Uri ResolveEndpoint(string endpoint)
        {
            if (Uri.TryCreate(endpoint, UriKind.Absolute, out var absolute) && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
                return absolute;
            string root = Root.ToString();
            if (!root.EndsWith("/"))
                root += "/";
            return new Uri(root + endpoint.TrimStart('/'));
        }

        public void Dispose()
        {
            _httpClient?.Dispose();
            _httpClient = null;
        }
    }

    /// <summary>
    /// One endpoint of a client; indexing it by an HTTP method gives the request to send.
    /// </summary>
    public class WebRequestEndpoint
    {
        public WebRequestEndpoint(WebRequestRoot root, string endpoint)
        {
            Root = root;
            Endpoint = endpoint;
        }

        public WebRequestRoot Root { get; }

        public string Endpoint { get; }

        public Uri Uri => Root.ResolveEndpoint(Endpoint);

        public IAsyncWebRequestMethod this[string method] => Root.CreateAsyncMethod(this, method);
    }
}
