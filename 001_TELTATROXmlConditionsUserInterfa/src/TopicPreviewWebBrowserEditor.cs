/*
 * Shows HTML topic previews in a web browser editor and blocks links that cannot work there.
 * OnNavigating cancels navigation for the mcconceptlink, mckeywordlink and mcrelatedtopics schemes
 * and for ecsnd, mcmovie, mcmoviesys, miprj and mimov files. In each blocked case it shows a
 * one-item context menu at the mouse explaining why; any other navigation goes to the base class.
 * Init turns off script error dialogs, and PostInitCapabilities hides main tabs and tool strips.
 */
namespace TELTATRO.XmlConditionsUserInterfaceKit
{
    using System;
    using System.Windows.Forms;
    using TELTATRO.AppKit;
    using TELTATRO.CoreKit;
    using TELTATRO.WpfKit.PaneViews.WebBrowser;

    /// <summary/>
    public class TopicPreviewWebBrowserEditor : WebBrowserEditorBase
    {
        /// <summary/>
        public TopicPreviewWebBrowserEditor ()
        {
        }

        /// <summary/>
        protected override void PostInitCapabilities()
        {
            base.PostInitCapabilities ();
            this.AutoHideMainTabs = true;
            this.CanUseToolStrips = false;
        }

        /// <summary/>

        public override void OnNavigating(System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.Scheme == "mcconceptlink")
            {
                // Each blocked case cancels first and then shows a menu whose only item is the
                // message; the item gets no click handler, so it only informs.
                e.Cancel = true;
                var cms = Command.NewContextMenuStrip (null);
                var item = new ToolStripMenuItem ();
                item.Text = S.Get ("context.previewwebbrowser", "Concept Link Controls are disabled in Topic Preview");
                cms.Items.Add (item);
                // The mouse position is converted to this editor's client coordinates, because
                // Show positions the menu relative to this control.
                cms.Show (this, PointToClient (Control.MousePosition));
            }
            else if (e.Url.Scheme == "mckeywordlink")
            {
                e.Cancel = true;
                var cms = Command.NewContextMenuStrip (null);
                var item = new ToolStripMenuItem ();
                item.Text = S.Get ("context.previewwebbrowser2", "Keyword Link Controls are disabled in Topic Preview");
                cms.Items.Add (item);
                cms.Show (this, PointToClient (Control.MousePosition));
            }
            else if (e.Url.Scheme == "mcrelatedtopics")
            {
                e.Cancel = true;
                var cms = Command.NewContextMenuStrip (null);
                var item = new ToolStripMenuItem ();
                item.Text = S.Get ("context.previewwebbrowser3", "Related Topic Controls are disabled in Topic Preview");
                cms.Items.Add (item);
                cms.Show (this, PointToClient (Control.MousePosition));
            }
            else if ((new Url(e.Url.AbsolutePath, UrlParseOptions.OptionNone, System.UriKind.RelativeOrAbsolute)).HasExtensionIn("ecsnd"))
            {
                e.Cancel = true;
                var cms = Command.NewContextMenuStrip (null);
                var item = new ToolStripMenuItem ();
                item.Text = S.Get ("context.previewwebbrowser6", "Echo files are not compiled in preview mode");
                cms.Items.Add (item);
                cms.Show (this, PointToClient (Control.MousePosition));
            }
            else if ((new Url(e.Url.AbsolutePath, UrlParseOptions.OptionNone, System.UriKind.RelativeOrAbsolute)).HasExtensionIn("mcmovie;mcmoviesys;miprj;mimov"))
            {
                e.Cancel = true;
                var cms = Command.NewContextMenuStrip (null);
                var item = new ToolStripMenuItem ();
                item.Text = S.Get ("context.previewwebbrowser7", "Mimic files are not compiled in preview mode");
                cms.Items.Add (item);
                cms.Show (this, PointToClient (Control.MousePosition));
            }
            else
            {
                base.OnNavigating (e);
            }
        }

        /// <summary/>

        public override void Init()
        {
            base.Init ();
            // Guarded because WebBrowser may not exist yet; when it does, script error prompts are
            // suppressed so faulty page scripts do not interrupt the preview.
            if (this.WebBrowser != null)
            {
                this.WebBrowser.ScriptErrorsSuppressed = true;
            }
        }
    }
}
