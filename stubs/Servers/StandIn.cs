// What the server stand-ins share (no server of its own): reading a stand-in's options from its
// command line, with its environment variables as the fallback, and reading request bodies.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace Stubs.Servers
{
    public static class StandIn
    {
        /// <summary>
        /// All occurrences of --name value (or --name=value); else, with an environment prefix,
        /// PREFIX_NAME split at ';'; else the defaults.
        /// </summary>
        public static List<string> Option(string environmentPrefix, string name, params string[] defaults)
        {
            var args = Environment.GetCommandLineArgs();
            var found = new List<string>();
            for (var i = 1; i < args.Length; i++)
            {
                if (args[i] == "--" + name && i + 1 < args.Length)
                    found.Add(args[++i]);
                else if (args[i].StartsWith("--" + name + "="))
                    found.Add(args[i].Substring(name.Length + 3));
            }
            var env = environmentPrefix == null ? null : Environment.GetEnvironmentVariable(environmentPrefix + name.ToUpperInvariant().Replace('-', '_'));
            if (found.Count == 0 && !string.IsNullOrEmpty(env))
                found.AddRange(env.Split(';'));
            return found.Count > 0 ? found : defaults.ToList();
        }

        /// <summary>
        /// A form-encoded request body (whatever its content type) as field values.
        /// </summary>
        public static async Task<Dictionary<string, string>> ReadFormAsync(HttpContext c)
        {
            var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
            return QueryHelpers.ParseQuery(text.TrimStart('?')).ToDictionary(p => p.Key, p => p.Value.ToString());
        }

        /// <summary>
        /// A JSON object request body; an empty body is an empty object, anything but an object null.
        /// </summary>
        public static async Task<JsonObject> ReadJsonAsync(HttpContext c)
        {
            var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
            try
            {
                return text.Trim() == "" ? new JsonObject() : JsonNode.Parse(text) as JsonObject;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
