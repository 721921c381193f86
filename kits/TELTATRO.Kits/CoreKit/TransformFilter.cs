/*
 * Runs an XSLT file over XML content, either into a new memory stream (Filter) or back into the
 * given stream (FilterInline). The stylesheet is compiled on the first run and kept, so a later
 * change to Transform has no effect; the ParameterProvider's arguments are read on every run.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A filter that runs an XSLT (Transform, a file path) over XML content, with the
    /// ParameterProvider's parameters and extension objects.
    /// </summary>
    public class TransformFilter : IFilter
    {
        /// <summary>
        /// Null until the first FilterInline call compiles Transform.
        /// </summary>
        private XslCompiledTransform _compiled;

        public string Transform { get; set; }

        public Parameters ParameterProvider { get; set; }

        public bool Relevant(Uri file)
        {
            return !string.IsNullOrEmpty(Transform);
        }

        public Stream Filter(Stream content)
        {
            var result = new MemoryStream();
            // The transform runs on this copy, so the caller's stream is not written to.
            content.CopyTo(result);
            result.Seek(0, SeekOrigin.Begin);
            FilterInline(result);
            return result;
        }

        public void FilterInline(Stream content)
        {
            if (_compiled == null)
            {
                _compiled = new XslCompiledTransform();
                _compiled.Load(Transform, XsltSettings.TrustedXslt, new XmlUrlResolver());
            }

            var output = new MemoryStream();
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (var reader = XmlReader.Create(content, readerSettings))
            using (var writer = XmlWriter.Create(output, _compiled.OutputSettings))
                _compiled.Transform(reader, ParameterProvider?.ToXsltArgumentList() ?? new XsltArgumentList(), writer);

            // Content must be seekable and writable: it is emptied, filled with the output and
            // rewound.
            content.SetLength(0);
            output.WriteTo(content);
            content.Seek(0, SeekOrigin.Begin);
        }
    }
}
