// Stands in for the product-exception web service (an ASMX SOAP 1.1 service,
// .../Service.ProductException/ProductExceptionService.asmx) that 013_ServiceProductExceptionClient
// sends crash logs to: its one operation LogProductException(log) answers true for each log it
// receives, writes the log to its output, and keeps it. A GET on any path lists the logs received,
// in order, as <Logs><log>...</log></Logs>.
//
// Start (HTTPS with the fixed certificate localhost.pfx, like servicenow):
//   dotnet run --project stubs/Servers -- productexception --urls https://127.0.0.1:8446
// and point the client at https://localhost:8446/Service.ProductException/ProductExceptionService.asmx.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Stubs.Servers
{
    public static class ProductException
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Service = "http://tempuri.org/";
        static readonly List<XElement> Logs = new List<XElement>();

        public static void Map(WebApplication app)
        {
            app.MapPost("/{**path}", (Func<HttpContext, Task<IResult>>)LogAsync);
            app.MapGet("/{**path}", () =>
            {
                lock (Logs)
                    return Results.Text(new XElement("Logs", Logs).ToString(SaveOptions.DisableFormatting), "text/xml");
            });
        }

        static async Task<IResult> LogAsync(HttpContext context)
        {
            XDocument envelope;
            try
            {
                envelope = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
            }
            catch (System.Xml.XmlException e)
            {
                return Fault("soap:Client", e.Message);
            }
            XElement call = envelope.Root?.Element(Soap + "Body")?.Element(Service + "LogProductException");
            XElement log = call?.Element(Service + "log");
            if (log == null)
                return Fault("soap:Client", "The body holds no LogProductException with a log.");

            // The log as sent, without the empty default-namespace declarations the envelope needs.
            log.Descendants().Attributes().Where(a => a.IsNamespaceDeclaration && a.Value.Length == 0).Remove();
            lock (Logs)
                Logs.Add(new XElement("log", log.Nodes()));
            Console.WriteLine("LogProductException: " + string.Concat(log.Nodes()));

            var reply = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body",
                    new XElement(Service + "LogProductExceptionResponse",
                        new XElement(Service + "LogProductExceptionResult", "true"))));
            return Results.Text(reply.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
        }

        static IResult Fault(string code, string message)
        {
            var fault = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body",
                    new XElement(Soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", message))));
            return Results.Text(fault.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8", statusCode: 500);
        }
    }
}
