/*
 * Gives toolbars a renderer whose rounded corners, border and background can each be switched off.
 * It also binds toolbar buttons to commands. AddTo tags each button with its command and
 * responder. A click sends the command along the responder chain and then re-queries every button
 * on the strip. UpdateItem sends the same command in an update pass and copies Enabled and Checked
 * from the context onto the button. Route walks from the first responder through each next one and
 * stops at the first controller that handles the command.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The program's toolbars.
    /// </summary>
    public class CustomToolStrip : ToolStrip
    {
    }

    /// <summary>
    /// The toolbars' look: with or without a rounded border, a border line and a background.
    /// </summary>
    public class CustomToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        public bool EnableRoundBorder { get; set; } = true;
        public bool EnableRenderToolStripBorder { get; set; } = true;
        public bool EnableRenderToolStripBackground { get; set; } = true;

        public CustomToolStripProfessionalRenderer()
        {
            // Property initializers run before this body, so this always starts RoundedEdges as
            // true.
            RoundedEdges = EnableRoundBorder;
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Applied again on each border paint, so a change to EnableRoundBorder after
            // construction shows on the next paint.
            RoundedEdges = EnableRoundBorder;
            if (EnableRenderToolStripBorder)
                base.OnRenderToolStripBorder(e);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (EnableRenderToolStripBackground)
                base.OnRenderToolStripBackground(e);
        }
    }

    public partial class CommandContext
    {
        /// <summary>
        /// Whether the command shows as checked (set by a responder in the update pass).
        /// </summary>
        public bool Checked { get; set; }
    }

    public abstract partial class Command
    {
        /// <summary>
        /// The command's image (ImageUrl loaded), or null.
        /// </summary>
        public Image Image => ImageUrl != null && ImageUrl.DoesFileExist() ? Image.FromFile(ImageUrl.ToFileSystemPath()) : null;

        /// <summary>
        /// Adds a button for the command to the toolbar; clicking it runs the command through the
        /// responder's chain.
        /// </summary>
        public ToolStripButton AddTo(IResponder responder, ToolStrip strip)
        {
            // The Tag lets UpdateItem find the command and responder again later. The tooltip
            // falls back to the title when the command has none. Reading Image loads the file anew
            // on each access.
            var button = new ToolStripButton(MenuTitle, Image) { Tag = new CommandItem(this, responder), ToolTipText = string.IsNullOrEmpty(ToolTipText) ? MenuTitle : ToolTipText };
            // Shows only the picture when one was loaded, otherwise the title text.
            button.DisplayStyle = button.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
            button.Click += (o, e) =>
            {
                // Clicks always run with the command's DefaultArgument. Re-querying the whole
                // strip afterwards lets other buttons reflect any state the command changed.
                Route(responder, new CommandContext(this, DefaultArgument));
                UpdateItems(strip);
            };
            strip.Items.Add(button);
            // Queries the new button right away, so it starts out with the correct enabled and
            // checked state.
            UpdateItem(button);
            return button;
        }

        /// <summary>
        /// Asks the responders whether the commands of the toolbar are enabled and checked.
        /// </summary>
        public static void UpdateItems(ToolStrip strip)
        {
            // Only buttons are queried. UpdateItem skips any button whose Tag is not a
            // CommandItem.
            foreach (var button in strip.Items.OfType<ToolStripButton>())
                UpdateItem(button);
        }

        public static ContextMenuStrip NewContextMenuStrip(IResponder responder)
        {
            return new ContextMenuStrip();
        }

        /// <summary>
        /// Sends the command along the responders, starting with the first; true when one
        /// handled it.
        /// </summary>
        public static bool Route(IResponder responder, CommandContext cc)
        {
            // With a null responder the loop never runs, and the result is false. Responders that
            // are not IResponderController are passed over, not ended on.
            for (var r = responder?.GetFirstResponder(); r != null; r = r.GetNextResponder())
            {
                if (r is IResponderController controller && controller.OnCommand(cc))
                    return true;
            }
            return false;
        }

        private static void UpdateItem(ToolStripButton button)
        {
            if (!(button.Tag is CommandItem item))
                return;
            var cc = new CommandContext(item.Command, item.Command.DefaultArgument, true);
            // Enabling needs both a handler and that handler setting Enabled. A fresh context
            // starts with Enabled false, so with no handler the button is disabled and unchecked.
            button.Enabled = Route(item.Responder, cc) && cc.Enabled;
            button.Checked = cc.Checked;
        }

        private class CommandItem
        {
            public CommandItem(Command command, IResponder responder)
            {
                Command = command;
                Responder = responder;
            }

            public Command Command { get; }
            public IResponder Responder { get; }
        }
    }

    public class ViewRefreshCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(ViewRefreshCommand), 1, "Refresh");
        /// <summary>
        /// A resources: address; Command.Image turns it into a file path and loads it only when the
        /// file exists.
        /// </summary>
        public override IUrl ImageUrl => new Url("resources:Images/Refresh.png");
    }

    public class MiscTogglePreviewPaneLockCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(MiscTogglePreviewPaneLockCommand), 1, "Lock");
        public override string ToolTipText => StringManager.Get(typeof(MiscTogglePreviewPaneLockCommand), 2, "Keep the preview on this topic");
    }

    public class ViewOpenStartPageCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(ViewOpenStartPageCommand), 1, "Start Page");
    }

    public class ViewOpenOutputCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(ViewOpenOutputCommand), 1, "Output");
    }

    public class ViewOpenBackupsFolderPaneCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(ViewOpenBackupsFolderPaneCommand), 1, "Backups");
    }

    public class FormatSelectConditionsCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(FormatSelectConditionsCommand), 1, "Conditions...");
        public override IUrl ImageUrl => new Url("resources:Images/Conditions.png");
    }
}
