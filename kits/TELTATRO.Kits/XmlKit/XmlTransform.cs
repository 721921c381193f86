using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Xsl;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// Runs an XSLT (e.g. "resources:X/Transforms/Y.xslt") over a file into another.
    /// </summary>
    public static partial class TransformExtension
    {
        private static readonly Dictionary<string, XslCompiledTransform> Compiled = new Dictionary<string, XslCompiledTransform>();

        /// <summary>
        /// Transforms input into output. The arguments are (name, value) pairs, given as one
        /// object[] pair or as an array of them: a name with a text, number or boolean value is a
        /// stylesheet parameter, any other value an extension object for that namespace (e.g.
        /// "urn:snt", this) whose methods the stylesheet calls.
        /// </summary>
        public static void Transform(this object caller, IUrl input, IUrl output, IUrl xslt, params object[] arguments)
        {
            var list = new XsltArgumentList();
            foreach (var pair in Pairs(arguments))
            {
                string name = (string)pair[0];
                object value = pair[1];
                if (value is string || value is bool || value is double || value is int || value is long || value is float || value is decimal)
                    list.AddParam(name, string.Empty, value is bool || value is string ? value : Convert.ToDouble(value));
                else
                    list.AddExtensionObject(name, value);
            }

            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            var transform = Load(xslt);
            var writerSettings = transform.OutputSettings.Clone();
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(output.ToFileSystemPath()));
            using (var reader = XmlReader.Create(input.ToFileSystemPath(), readerSettings))
            using (var writer = XmlWriter.Create(output.ToFileSystemPath(), writerSettings))
                transform.Transform(reader, list, writer);
        }

        private static IEnumerable<object[]> Pairs(object[] arguments)
        {
            if (arguments == null || arguments.Length == 0)
                return Enumerable.Empty<object[]>();
            if (arguments.All(a => a is object[]))
                return arguments.Cast<object[]>();
            return new[] { arguments };
        }

        private static XslCompiledTransform Load(IUrl xslt)
        {
            string path = xslt.ToFileSystemPath();
            lock (Compiled)
            {
                if (!Compiled.TryGetValue(path, out var transform))
                {
                    transform = new XslCompiledTransform();
                    transform.Load(path, XsltSettings.Default, new XmlUrlResolver());
                    Compiled[path] = transform;
                }
                return transform;
            }
        }
    }
}
