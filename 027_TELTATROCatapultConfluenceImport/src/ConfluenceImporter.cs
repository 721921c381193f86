/*
 * Imports pages from a Confluence server as topics by plugging Confluence-specific steps into the
 * HtmlImporter base class. ImportAsync opens a ConfluenceClient and keeps it in Client for the
 * whole base import, and the overrides that fetch pages, page IDs or attachments rely on that
 * client. Each page body is wrapped in an HTML document, its image attachments are collected and
 * downloaded, and links are resolved against the server. After topics are written,
 * PostProcessTopicsAsync reloads each output file as XML, strips empty or unwanted inline markup
 * and attributes, and rewrites links between imported pages. It then stores the selected space's
 * pages and maps each imported page ID to its target file.
 */
using TELTATRO.CatapultConfluenceImportKit.Models;
using TELTATRO.CatapultHtmlImportKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.HtmlKit;
using TELTATRO.XmlKit;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace TELTATRO.CatapultConfluenceImportKit
{
   public class ConfluenceImporter : HtmlImporter
   {
      /// <summary>
      /// Supplies the server, credentials, selected space and the cleanup switches read during
      /// post-processing.
      /// </summary>
      private CatapultImportConfluenceFile ImportDocument { get; set; }
      /// <summary>
      /// Assigned only in ImportAsync and disposed when that method's using block ends.
      /// </summary>
      private ConfluenceClient Client { get; set; }
      public Array<Content> AllSpaceContent { get; set; }
      /// <summary>
      /// Filled at the end of PostProcessTopicsAsync, keyed by Confluence page ID, with the written
      /// topic file as value.
      /// </summary>
      public Dictionary<string, IUrl> ImportedIDs { get; set; }
      protected override bool ComputeCommonRoot { get { return false; } }

      public ConfluenceImporter(CatapultImportConfluenceFile importDocument)
      {
         ImportDocument = importDocument;
      }

      // Pretty printed HTML will have inline elements containing only whitespace.
      // This will remove such empty inline elements and nested inline markup.
      protected override async Task PostProcessTopicsAsync()
      {
         // Iterates the written target files, not the source pages, so every edit below works on
         // output already on disk.
         foreach (IUrl topicUrl in mSourceToTargetMap.Values)
         {
            // Checked once per topic, so an abort takes effect between files.
            this.ExecContext.ThrowOnAborted();
            int modCount = 0;
            XmlDocument doc = new XmlDocument();
            XmlDocumentWrapper.Load(doc, topicUrl);

            foreach (XmlNode node in XmlNodeWrapper.CollectAll(doc.DocumentElement).ToArray()) // restating topic content, hence ToArray
            {
               // Catches elements with no child elements and only whitespace text, such as <b>
               // </b> or an empty <span>, when they are spans or one of InlineStyleTags.
               if (node.ParentNode != null &&
                   node.NodeType == XmlNodeType.Element &&
                   XmlNodeWrapper.GetSubElementCount(node) == 0 &&
                   node.InnerText.IsNullOrWhiteSpace() &&
                   (InlineStyleTags.Contains(node.Name.ToLower()) || node.Name.EqualsIgnoreCase("span"))
                  )
               {
                  XmlNodeWrapper.RemoveNode(node);
                  modCount++;
                  continue;
               }

               // With RemoveInlineFormatting set, non-empty inline style elements are unbound as
               // well; span is not in InlineStyleTags, so spans are only handled through their
               // attributes.
               if (ImportDocument.RemoveInlineFormatting && node.ParentNode != null && InlineStyleTags.Contains(node.Name.ToLower()))
               {
                  XmlNodeWrapper.UnbindNode(node);
                  modCount++;
                  continue;
               }

               if (node.Attributes != null)
               {
                  // The attributes are copied first because Remove changes node.Attributes while
                  // this loop runs.
                  List<XmlAttribute> atts = new List<XmlAttribute>(node.Attributes.Cast<XmlAttribute>());
                  foreach (XmlAttribute att in atts)
                  {
                     // When ImportLinkedHtmlFiles is off, href matches none of the later branches
                     // and stays unchanged.
                     if (Settings.ImportLinkedHtmlFiles && att.Name == "href")
                     {
                        Url href = new Url(att.Value);
                        if (href != null && await IsTopicLinkAsync(href))
                        {
                           href = await NormalizeTopicLinkAsync(href);
                           // Links to pages that were not imported have no entry in the map and
                           // keep their original value.
                           if (mSourceToTargetMap.TryGetValue(href, out Url newTopic))
                           {
                              // The new link is made relative to the topic being edited, so it
                              // holds wherever the output folder is placed.
                              Url newHref = newTopic.ToRelativeFile(topicUrl);
                              att.Value = newHref.ToFileSystemPath();
                              modCount++;
                           }
                        }
                     }
                     else if (ImportDocument.RemoveInlineFormatting && InlineFormattingAtts.Contains(att.Name.ToLower()) ||
                        ImportDocument.RemoveStyleClasses && att.Name.EqualsIgnoreCase("class"))
                     {
                        // Because && binds tighter than ||, this branch covers formatting
                        // attributes when RemoveInlineFormatting is set, or class when
                        // RemoveStyleClasses is set.
                        node.Attributes.Remove(att);
                        // A span stripped of its last attribute is unbound as well.
                        if (node.Attributes.Count == 0 && node.Name.EqualsIgnoreCase("span"))
                           XmlNodeWrapper.UnbindNode(node);
                        modCount++;
                     }
                     else if (att.Name.StartsWith("data-"))
                     {
                        // Attributes starting with data- are dropped whatever the settings are.
                        node.Attributes.Remove(att);
                        modCount++;
                     }
                  }
               }
            }

            // Only changed files are written back.
            if (modCount > 0)
               XmlDocumentWrapper.SaveAsXhtml(doc, topicUrl);
         }

         // Get all content in the selected space and create a dictionary comprising 
         // imported page IDs referenceable in any of the the imported HTML files.
         AllSpaceContent = await Client.TryGetExpandedPagesForSpaceAsync(ImportDocument.SelectedSpace);
         this.ImportedIDs = new Dictionary<string, IUrl>();
         foreach (KeyValuePair<Url, Url> kvp in mSourceToTargetMap)
         {
            var spaceAndPageId = await Client.GetSpaceAndPageIdAsync(kvp.Key);
            // Item2 is the page ID; if two sources yield the same ID, the later target replaces
            // the earlier one.
            ImportedIDs[spaceAndPageId.Item2] = kvp.Value;
         }
      }

      protected override void MakeFileNameOnlyResourceLinks(HtmlDocument doc, UrlList resources)
      {
         // Only links found in the resource list in normalized form become file-name-only links.
         doc.ToFileNameOnlyLinks(useSafeFilenames: true, link => resources.ContainsNormalized(link));
      }

      protected override void MakeAbsoluteResourceLinks(HtmlDocument doc, IUrl baseFolder)
      {
         doc.ToAbsoluteLinks(baseFolder, useSafeFilenames: true);
      }

      protected override async Task CopyResourceAsync(Url resource, IUrl targetResource, IUrl sourceTopic, IUrl targetTopic, UrlList resources)
      {
         // A null download is logged and the file is not written; the import continues with the
         // next resource.
         byte[] blob = await Client.DownloadAttachment(resource);
         if (blob == null)
         {
            LogEntry le = new LogEntry(string.Format(S.Get(1, "Unable to download resource: {0}."), resource.Name));
            this.ExecContext.LogException(le);
         }
         else
            FileSystem.Shared.WriteToDisk(blob, targetResource);
      }

      protected override bool ShouldCopyResource(IUrl resource)
      {
         // Only Confluence attachments are copied; other image links are left to the link handling
         // above.
         return Client.IsAttachment(resource);
      }

      protected override async Task<Url> NormalizeTopicLinkAsync(IUrl url)
      {
         var spaceAndPageId = await Client.GetSpaceAndPageIdAsync(url);
         // Rebuilds the page URL from space and page ID, so a link written in another form can be
         // looked up under the same key as the imported page.
         return Client.GetPageUrl(spaceAndPageId.Item1, spaceAndPageId.Item2).ToUrl();
      }

      protected override async Task<bool> IsTopicLinkAsync(IUrl url)
      {
         var spaceAndPageId = await Client.GetSpaceAndPageIdAsync(url);
         // A URL counts as a topic link exactly when a page ID can be extracted from it.
         return spaceAndPageId.Item2 != null;
      }

      public override async Task<bool> ImportAsync()
      {
         using (ConfluenceClient client = await ConfluenceClient.TryConnect(ImportDocument.Server, ImportDocument.Username, ImportDocument.Password))
         {
            Client = client;
            // Returns false before the base import runs when the connection attempt failed.
            if (!Client.HasConnection)
               return false;

            return await base.ImportAsync();
         }
      }

      protected override async Task<bool> LoadTopicAsync(IUrl topic, HtmlDocument topicDoc)
      {
         Content c = await GetPageAsync(topic);
         // A missing page or body is logged with the page ID, and the topic is skipped by
         // returning false.
         if (c == null || c.Body == null)
         {
            LogEntry le2 = new LogEntry(string.Format(S.Get(2, "Unable to import page with ID: {0}."), (await Client.GetSpaceAndPageIdAsync(topic)).Item2));
            this.ExecContext.LogException(le2);
            return false;
         }
         // The title is prepended as an <h1> only when non-empty, ahead of the view form of the
         // body.
         string title = "";
         if (!string.IsNullOrEmpty(c.Title))
            title = "<h1>" + c.Title + "</h1>";
         string html = ("<html><body>" + title + c.Body.View.Value + "</body></html>");
         try
         {
            topicDoc.Load(topic, html);
            ReplaceThumbnails(topicDoc); // <img> tags linking to topics may contain the actual src attribute pointing towards the actual topic (and it should remain so). So we have to override the src attribute if the data-image-src exists and contains the actual topic that was converted.
            // Runs after ReplaceThumbnails, so a src copied from data-image-src is also resolved
            // against the server.
            topicDoc.ToResolvedLinks(Client.Server);
         }
         catch
         {
            // Any exception during loading, thumbnail replacement or link resolution is logged
            // with the page title and skips the topic.
            LogEntry le3 = new LogEntry(string.Format(S.Get(3, "Unable to import page: {0}."), c.Title));
            this.ExecContext.LogException(le3);
            return false;
         }

         return true;
      }

      private async Task<Content> GetPageAsync(IUrl url) // GetPageAsync sets the appropriate parameters used to ultimately return a specified page (Content) in JSON from Confluence. 
      {
         var spaceAndPageId = await Client.GetSpaceAndPageIdAsync(url);
         return await Client.TryGetPageAsync(spaceAndPageId.Item2);
      }

      protected override async Task<string> GetTargetTopicFileNameAsync(IUrl sourceTopic)
      {
         Content c = await GetPageAsync(sourceTopic);
         // For a page titled "Release Notes" the name is Url.ToSafeFilename("Release Notes")
         // followed by ".htm".
         return Url.ToSafeFilename(c.Title) + ".htm";
      }

      protected override async Task<string> GetSourceTopicDisplayStringAsync(IUrl sourceTopic)
      {
         Content c = await GetPageAsync(sourceTopic);
         // Unlike the target file name, the display string keeps the raw title.
         return c.Title + ".htm";
      }

      protected override UrlList CollectResources(HtmlDocument doc, IUrl source)
      {
         // The set removes duplicate normalized links, so each attachment is collected once per
         // topic.
         var l = new HashSet<Url>();
         UrlList links = doc.CollectLinks(CollectionMethod.ImgSrc);
         foreach (Url link in links)
         {
            Url norm = link.ToNormalizedPlainPath();
            if (!l.Contains(norm) && Client.IsAttachment(norm))
            {
               // Tag records the source topic that referenced the attachment.
               norm.Tag = source;
               l.Add(norm);
            }
         }
         return new UrlList(l);
      }

      //src attribute is overridden in some cases, as we need it to properly load the files from within (done by defining data-image-src).
      //data-image-src is renamed to src.
      private void ReplaceThumbnails(HtmlDocument doc)
      {
         // For <img src="a" data-image-src="b"> the src becomes "b"; elements without a non-empty
         // src or data-image-src are left alone.
         foreach (HtmlElementNode n in doc.Elements)
         {
            if (!string.IsNullOrEmpty(n.GetAttributeValueNoCase("src")))
            {
               string fe = n.GetAttributeValueNoCase("data-image-src");
               if (!string.IsNullOrEmpty(fe))
                  n.SetAttributeValueNoCase("src", fe);
            }
         }
      }

      /// <summary>
      /// Entries are lowercase because tag and attribute names are compared after ToLower.
      /// </summary>
      static HashSet<string> InlineStyleTags = new HashSet<string> { "b", "strong", "i", "em", "mark", "small", "del", "ins", "sub", "sup", "code", "u", "s" };
      static HashSet<string> InlineFormattingAtts = new HashSet<string> { "align", "background", "bgcolor", "char", "charoff", "color", "face", "nowrap", "size", "style", "valign", "width", "height" };
   }

   /// <summary>
   /// Localized-string helpers that pass typeof(S) to StringManager with a numeric ID and the given
   /// text.
   /// </summary>
   abstract class S : StringManager
   {
      public static string Get(int id, string s)
      {
         return StringManager.Get(typeof(S), id, s);
      }

      public static string Get(StringList langs, int id, string s)
      {
         return StringManager.Get(langs, typeof(S), id, s);
      }

      public static string GetSL(int id, string s)
      {
         return StringManager.GetSL(typeof(S), id, s);
      }
   }
}
