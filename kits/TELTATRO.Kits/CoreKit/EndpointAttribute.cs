using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The path template of a client method, e.g. "/api/now/table/{table}/{tid}";
    /// WebRequestRoot.GetEndpoint fills its placeholders with the method's arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EndpointAttribute : Attribute
    {
        public EndpointAttribute(string endpoint)
        {
            Endpoint = endpoint;
        }

        public string Endpoint { get; }
    }
}
