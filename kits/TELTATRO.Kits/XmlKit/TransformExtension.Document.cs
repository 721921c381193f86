using System.IO;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    public static partial class TransformExtension
    {
        /// <summary>
        /// Transforms a document in memory into the output file (see the file overload).
        /// </summary>
        public static void Transform(this object caller, XmlDocument input, IUrl output, IUrl xslt, params object[] arguments)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            try
            {
                input.Save(file);
                caller.Transform(new Url(file), output, xslt, arguments);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
