/*
 * Plugs Salesforce-specific error handling into the async request method: failed HTTP responses
 * become exceptions built by SalesforceHttpWebException.CreateAsync.
 */
using System;
using System.Net.Http;
using System.Xml.XPath;
using System.Threading.Tasks;
using TELTATRO.CoreKit;

namespace TELTATRO.SalesforceKit
{
    public class SalesforceAsyncWebRequestMethod : AsyncWebRequestMethod
    {
        protected override async Task<HttpWebException> CreateExceptionAsync(HttpResponseMessage response)
        {
            return await SalesforceHttpWebException.CreateAsync(response);
        }
    }
}
