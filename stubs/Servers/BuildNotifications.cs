// Stands in for the build-notifications WCF service (contract IBuildNotificationService) that
// 016_ServiceBuildNotificationsClient pushes build progress and log notifications to, on the
// binding the client picks for an http:// address: BasicHttpBinding, SOAP 1.1 with the operation
// in the SOAPAction header. It answers Ping with true and every notification operation with its
// empty response, and keeps the notifications in the order received: each is written to its
// output as one line (the operation, then the header's and the other parameters' fields), and a
// GET on any path lists those lines.
//
// Start (plain HTTP):
//   dotnet run --project stubs/Servers -- buildnotifications --urls http://127.0.0.1:8447
// and point the client at http://localhost:8447/BuildNotificationService.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Stubs.Servers
{
    public static class BuildNotifications
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Service = "http://tempuri.org/";
        const string Contract = "http://tempuri.org/IBuildNotificationService/";

        static readonly string[] Operations =
        {
            "IncProgress", "IncProgress2", "SetProgress", "SetProgress2", "Log", "LogCompileStatus", "BuildStart",
            "BuildComplete", "BuildFailed", "PublishStart", "PublishComplete", "PublishFailed", "BatchBuildStarted",
            "BatchBuildComplete", "TargetStart", "TargetComplete"
        };

        static readonly List<string> Received = new List<string>();

        public static void Map(WebApplication app)
        {
            app.MapPost("/{**path}", (Func<HttpContext, Task<IResult>>)NotifyAsync);
            app.MapGet("/{**path}", () =>
            {
                lock (Received)
                    return Results.Text(string.Join("\n", Received));
            });
        }

        static async Task<IResult> NotifyAsync(HttpContext context)
        {
            string action = context.Request.Headers["SOAPAction"].ToString().Trim('"');
            string operation = action.StartsWith(Contract) ? action.Substring(Contract.Length) : null;
            XDocument envelope = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
            XElement call = envelope.Root?.Element(Soap + "Body")?.Elements().FirstOrDefault();

            if (operation == "Ping")
                return Reply(new XElement(Service + "PingResponse", new XElement(Service + "PingResult", "true")));
            if (!Operations.Contains(operation) || call?.Name != Service + operation)
                return Results.Text(Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"),
                    new XElement("faultstring", "The action '" + action + "' is not an operation of IBuildNotificationService."))).ToString(), "text/xml; charset=utf-8", statusCode: 500);

            // The operation and its parameters in order; a data contract's fields in document order.
            string line = operation + " " + string.Join(" ", call.Elements().Select(p => p.HasElements
                ? p.Name.LocalName + "(" + string.Join(", ", p.Elements().Where(f => !f.IsEmpty).Select(f => f.Name.LocalName + "=" + f.Value)) + ")"
                : p.Name.LocalName + "=" + p.Value));
            lock (Received)
                Received.Add(line);
            Console.WriteLine(line);
            return Reply(new XElement(Service + operation + "Response"));
        }

        static XElement Envelope(XElement content) =>
            new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", content));

        static IResult Reply(XElement content) =>
            Results.Text(Envelope(content).ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
    }
}
