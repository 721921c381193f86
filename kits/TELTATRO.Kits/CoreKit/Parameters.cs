using System;
using System.Collections.Generic;
using System.Xml.Xsl;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The arguments of a transform, as (name, value) pairs: a name with a text, number or
    /// boolean value is a stylesheet parameter, any other value an extension object for that
    /// namespace (e.g. "urn:ua", this) whose methods the stylesheet calls.
    /// </summary>
    public class Parameters
    {
        private readonly List<object[]> _pairs = new List<object[]>();

        public static Parameters Create(object[][] pairs)
        {
            var parameters = new Parameters();
            parameters._pairs.AddRange(pairs);
            return parameters;
        }

        public XsltArgumentList ToXsltArgumentList()
        {
            var list = new XsltArgumentList();
            foreach (var pair in _pairs)
            {
                string name = (string)pair[0];
                object value = pair[1];
                if (value is string || value is bool)
                    list.AddParam(name, string.Empty, value);
                else if (value is double || value is int || value is long || value is float || value is decimal)
                    list.AddParam(name, string.Empty, Convert.ToDouble(value));
                else
                    list.AddExtensionObject(name, value);
            }
            return list;
        }
    }
}
