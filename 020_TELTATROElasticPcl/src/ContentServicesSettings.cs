using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TELTATRO.ElasticPcl
{
    public class ContentServicesSettings
    {
        /// <summary>
        /// Cache for Build, filled on its first read.
        /// </summary>
        private static string __build;
        public static string Localhost => "localhost";
        public static int DefaultLocalElasticServicePort => 9602;
        public static int DefaultLocalWebServicePort => 30721;

        public static string DefaultElasticsearchUrl =>
            ElasticHelpers.ComputeLocalhostUrl(DefaultLocalElasticServicePort);

        public static string DefaultContentServicesUrl =>
            ElasticHelpers.ComputeLocalhostUrl(DefaultLocalWebServicePort);

        public static int DefaultJvmHeapSizeMB => 512;

        public string ProjectName { get; set; }
        public string TargetName { get; set; }
        public string Language { get; set; }
        public string Index { get; private set; }

        public static string Version => "1.6.0";
        /// <summary>
        /// Reads the file version attribute of this assembly once and reuses it on later reads.
        /// </summary>
        public static string Build => __build ?? (__build = typeof(ContentServicesSettings).GetTypeInfo().Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);

        public ContentServicesSettings(string guid)
        {
            Index = guid;
        }

        public static ContentServicesSettings GetContentServicesSettings(string helpSystemXml)
        {
            // A missing file gives null rather than an exception.
            if (!File.Exists(helpSystemXml))
                return null;

            XDocument xt;
            // DTDs are ignored and no resolver is set, so the file is parsed without fetching
            // external references.
            using (var reader = XmlReader.Create(helpSystemXml, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                xt = XDocument.Load(reader);

            var ws = xt.XPathSelectElement("/WebHelpSystem");
            var es = xt.XPathSelectElement("/WebHelpSystem/Elasticsearch");

            // Both the root element and its Elasticsearch child must exist, otherwise null.
            if (ws == null || es == null)
                return null;

            // A missing attribute leaves the matching property null instead of failing.
            return new ContentServicesSettings(es.Attribute("Guid")?.Value)
            {
                ProjectName = es.Attribute("ProjectName")?.Value,
                TargetName = es.Attribute("TargetName")?.Value,
                Language = es.Attribute("Language")?.Value
            };
        }
    }
}
