/*
 * Drives a Confluence import through the HTML import pipeline. CreateImporter builds a
 * ConfluenceImporter and keeps it in Importer. GenerateToc then reads that importer's space
 * content and imported IDs, so CreateImporter must run first. The table of contents mirrors the
 * page tree but keeps only branches that hold imported pages. Saving the import file into the
 * project also saves its credential.
 */
using TELTATRO.AppKit;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CatapultHtmlImportKit;
using TELTATRO.CatapultHtmlImportUserInterfaceKit;
using TELTATRO.CatapultImportUserInterfaceKit;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using TELTATRO.XmlKit;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Models = TELTATRO.CatapultConfluenceImportKit.Models;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class ConfluenceImporterController : HtmlImporterController
    {
        #region Properties

        ConfluenceImporter Importer { get; set; }

        CatapultImportConfluenceFile ConfluenceImportDocument
        {
            get { return (CatapultImportConfluenceFile)base.ImportDocument; }
        }

        #endregion

        #region Initialization

        public ConfluenceImporterController() : base(null)
        {
        }

        #endregion

        #region Overrides

        protected override bool ReScanSource()
        {
            // Always reports success without rescanning, since the source file list comes from the
            // import document.
            return true;
        }

        protected override HtmlImporter CreateImporter()
        {
            // The assignment also stores the importer, which GenerateToc and GenerateTocNode read
            // later.
            return Importer = new ConfluenceImporter(ConfluenceImportDocument);
        }

        protected override void InitResultDialog(ResultDialog rdlg)
        {
            base.InitResultDialog(rdlg);
            // Confluence content is not run through HTML conversion, so the result dialog is told
            // not to present it that way.
            rdlg.IsHtmlConversion = false;
        }

        protected override void GenerateToc(XmlDocument tocDoc)
        {
            foreach (Models.Content page in Importer.AllSpaceContent.Results)
            {
                var node = GenerateTocNode(page, tocDoc);
                if (node != null)
                    tocDoc.DocumentElement.AppendChild(node);
            }
        }

        XmlNode GenerateTocNode(Models.Content page, XmlDocument tocDoc)
        {
            List<XmlNode> childNodes = new List<XmlNode>();

            // Children are built first so that the parent can tell whether any descendant produced
            // an entry.
            if (page.Children != null)
            {
                foreach (Models.Content child in page.Children.Page.Results)
                {
                    var node = GenerateTocNode(child, tocDoc);
                    if (node != null)
                        childNodes.Add(node);
                }
            }

            // A page gets an entry if it was imported or if any descendant has one. For example, a
            // page that was not imported but has one imported child becomes an entry with a title
            // and no Link, which keeps the hierarchy.
            if (Importer.ImportedIDs.TryGetValue(page.ID, out IUrl url) || childNodes.Count > 0)
            {
                var node = tocDoc.CreateElement("TocEntry");
                XmlNodeWrapper.SetAttribute(node, "Title", page.Title);
                if (url != null)
                    XmlNodeWrapper.SetAttribute(node, "Link", $"/{url.ToRelative(TempTargetFolder).NormalizedPlainPath}");
                foreach (var child in childNodes)
                {
                    node.AppendChild(child);
                }
                return node;
            }

            return null;
        }

        protected override void SaveImportFileToProject(IUrl projImportFile)
        {
            base.SaveImportFileToProject(projImportFile);
            // The credential is saved only after the base class has saved the import file.
            ConfluenceImportDocument.SaveFileCredential();
        }

        #endregion
    }
}
