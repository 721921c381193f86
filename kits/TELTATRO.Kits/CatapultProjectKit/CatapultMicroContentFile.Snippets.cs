using System;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextKit;

namespace TELTATRO.CatapultProjectKit
{
    public partial class CatapultMicroContentFile
    {
        /// <summary>
        /// Replaces each response taken from a snippet file (Response Snippet="...") by the
        /// snippet's content, read with the loader; the change is recorded with the tracker.
        /// </summary>
        public void UnlinkSnippets(ChangeTracker tracker, Func<IUrl, XmlDocument> loader)
        {
            foreach (XmlElement response in Document.SelectNodes("//Response[@Snippet]").Cast<XmlElement>().ToList())
            {
                var snippet = SourceUrl.ToFolder().AddFile(response.GetAttribute("Snippet"));
                if (!snippet.DoesFileExist())
                    continue;
                var content = loader(snippet);
                var body = content.DocumentElement.SelectSingleNode("*[local-name()='body']") ?? content.DocumentElement;
                XmlNodeWrapper.SetChildren(response, body.InnerXml, true);
                response.RemoveAttribute("Snippet");
                tracker?.RecordChange(response);
            }
        }
    }
}
