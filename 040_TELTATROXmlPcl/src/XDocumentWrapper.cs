using System.Xml.Linq;
using System.IO;

namespace TELTATRO.XmlPcl
{
    public class XDocumentWrapper
    {
        /// <summary>
        /// URI of TorbeTra requirements.
        /// </summary>
        public static string TorbeTraURI => @"http://www.madcapsoftware.com/Schemas/TorbeTra.xsd";

        public static XDocument CreateEmptyTorbeTraXhtmlTopic(bool addHeadAndBody)
        {
            // The root is unqualified, and TorbeTra is set as a plain attribute, not as a namespace
            // declaration.
            var doc = new XDocument (new XElement ("html"));
            ((XElement) doc.Root).SetAttributeValue ("TorbeTra", TorbeTraURI);

            if (addHeadAndBody) {
                doc.Root.Add (new XElement ("head"));
                doc.Root.Add (new XElement ("body"));
            }

            return doc;
        }


        public static XDocument CreateEmptyXmlFileWithDec (bool addHeadAndBody)
        {
			// The declaration is written only when saving, and the document has no root until one
			// is added.
			var dec = new XDeclaration("1.0", "utf-8", "yes");
			var doc = new XDocument(dec);

		    return doc;
        }

		public static void Save(XDocument doc, string path)
		{
			using (Stream s = File.Create(path))
			{
				// Formatting is disabled so that whitespace in mixed content stays exactly as it
				// is. File.Create replaces any existing file.
				doc.Save(s, SaveOptions.DisableFormatting);
			}
		}
    }
}
