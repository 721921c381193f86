/*
 * Builds the preview dialog's top-docked toolbar with a flat, borderless renderer and no grip. It
 * then adds the pane-lock toggle and refresh commands, bound to the given responder, which handles
 * and updates them. Layout is suspended around the set-up so it happens once.
 */
namespace TELTATRO.XmlConditionsUserInterfaceKit
{
    using System.Windows.Forms;
    using TELTATRO.AppKit;
    using TELTATRO.CoreKit;

    /// <summary/>
    public class PreviewToolStrip : CustomToolStrip
    {
        /// <summary/>
        public PreviewToolStrip (IResponder responder)
        {
            this.SuspendLayout ();

            // toolstrip

            var renderer = new CustomToolStripProfessionalRenderer ();
            renderer.EnableRoundBorder = false;
            renderer.EnableRenderToolStripBorder = false;
            renderer.EnableRenderToolStripBackground = true;
            this.GripStyle = ToolStripGripStyle.Hidden;
            this.Renderer = renderer;
            this.Dock = DockStyle.Top;

            // commands
            new MiscTogglePreviewPaneLockCommand ().AddTo (responder, this);
            new ViewRefreshCommand ().AddTo (responder, this);

            this.ResumeLayout ();
        }
    }
}
