using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging;

namespace Stubs.Servers
{
    /// <summary>
    /// Starts one stand-in server, picked by the first argument; the other arguments go to the
    /// host, e.g. <c>elasticsearch --urls http://127.0.0.1:9200</c>. A port of 0 lets Kestrel pick
    /// a free one, and the "Now listening on:" line tells which.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Action<WebApplication> map = args.FirstOrDefault()?.ToLowerInvariant() switch
            {
                "elasticsearch" => Elasticsearch.Map,
                "servicenow" => ServiceNow.Map,
                "productexception" => ProductException.Map,
                "buildnotifications" => BuildNotifications.Map,
                "zendesk" => Zendesk.Map,
                "salesforce" => Salesforce.Map,
                "confluence" => Confluence.Map,
                "syndicate" => Syndicate.Map,
                _ => null
            };

            if (map == null)
            {
                Console.Error.WriteLine("usage: Stubs.Servers <server, as named in Program.cs> [--urls http://127.0.0.1:PORT]");
                return 2;
            }

            WebApplicationBuilder builder = WebApplication.CreateBuilder(args.Skip(1).ToArray());
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

            WebApplication app = builder.Build();
            // An https:// address serves the fixed certificate localhost.pfx (see ServiceNow.cs).
            app.Configuration["Kestrel:Certificates:Default:Path"] ??= Path.Combine(AppContext.BaseDirectory, "localhost.pfx");
            map(app);
            app.Run();

            return 0;
        }
    }
}
