/*
 * Hosts compiled preview output for PreviewDialog and chooses the contained editor for each opened
 * URL. NewContainedEditor first uses an editor already stored in the URL's Tag. Next it tries a
 * book viewer loaded by name for "viewhtm", then a topic preview browser for HTML-like URLs, and
 * finally falls back to the base choice. OnCommand refuses the start page, output and backups
 * folder commands and passes all others to the base class.
 */
namespace TELTATRO.XmlConditionsUserInterfaceKit
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using TELTATRO.AppKit;
    using TELTATRO.CoreKit;

    /// <summary/>
    public class PreviewMdiEditor : MdiEditor
    {
        /// <summary/>

        public PreviewDialog OwnerDialog { get; set; }

        /// <summary/>
        public override string RegistryRoot
        {
            get { return "PreviewMdiEditor"; } // Do not change this string!
        }

        /// <summary/>

        public override bool CanUseWpfPanes
        {
            get {
                return false;
            }
        }

        /// <summary/>
        public PreviewMdiEditor()
        {
            // The editor acts as its own service provider.
            this.ServiceProvider = this;
        }

        /// <summary/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose (disposing);
        }

        /// <summary/>

        public override void Init()
        {
            base.Init ();
        }

        /// <summary/>

        protected override void PostInitCapabilities()
        {
            base.PostInitCapabilities ();
            // Main tabs auto-hide and tool strips are switched off for the preview.
            this.AutoHideMainTabs = true;
            this.CanUseToolStrips = false;
        }

        /// <summary/>
        protected override Editor NewContainedEditor(IUrl url)
        {
            if (url.Tag is Editor)
            {
                return url.Tag as Editor;
            }
            if (url.OpenAs == "viewhtm")
            {
                // If the book viewer cannot be loaded, the result is null and the checks below
                // decide instead.
                var e = Editor.TryLoadEditorFrom("TELTATRO.XmlBookViewerKit", "XmlBookViewer");
                if (e != null)
                {
                    return e;
                }
            }
            // An explicit "html", or no OpenAs plus an htm, html, asp, aspx or xml extension,
            // selects the topic preview browser; it is given the same owning dialog.
            if ((url.OpenAs == "html") || ((url.OpenAs == null) && 
                (url.HasExtensionIn ("htm;html;asp;aspx;xml"))))
            {
                return new TopicPreviewWebBrowserEditor (){ OwnerDialog = this.OwnerDialog };
            }
            else
            {
                return base.NewContainedEditor(url);
            }
        }

        /// <summary/>
        public override bool OnCommand(CommandContext cc)
        {
            var c = cc.Command;
            if (c is ViewOpenStartPageCommand)
            {
                // Returning false marks these commands as not handled here, so they are not passed
                // on to the base editor.
                return false;
            }
            if (c is ViewOpenOutputCommand)
            {
                return false;
            }
            if (c is ViewOpenBackupsFolderPaneCommand)
            {
                return false;
            }
            return base.OnCommand(cc);
        }
    }
}
