/*
 * Routes the dialog's own commands: OnCommand matches the command type, sends refresh and
 * pane-lock commands to their handlers, and passes any other command to the base class. Each
 * handler runs in two modes. With InUpdate set, it only reports whether the command is enabled or
 * checked. Otherwise it performs the action.
 */
namespace TELTATRO.XmlConditionsUserInterfaceKit
{
    using TELTATRO.AppKit;
    using TELTATRO.CoreKit;

    /// <summary/>
    partial class PreviewDialog
    {
        /// <summary/>

        public bool Refresh { get; set; }

        /// <summary/>
        protected bool OnViewRefreshCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                // Refresh is offered only when a topic URL is set and it has a topic, master page
                // or snippet extension; the null check comes first so the extension tests never
                // run on a missing URL.
                cc.Enabled = this.TopicUrl != null && 
                    (this.TopicUrl.HasExtensionIn(FileExtensions.Topic) || 
                     this.TopicUrl.HasExtensionIn(FileExtensions.MasterPage) ||
                     this.TopicUrl.HasExtensionIn(FileExtensions.Snippet));
                return true;
            }
            // The handler only sets the flag and returns; it starts no compile itself.
            this.Refresh = true;
            return true;
        }

        /// <summary/>
        protected bool OnMiscTogglePreviewPaneLockCommand(CommandContext cc)
        {
            if (cc.InUpdate)
            {
                cc.Enabled = true;
                cc.Checked = this.Locked;
                return true;
            }
            // Flips the lock and redraws so the toolbar check mark follows the new state on the
            // next update pass.
            this.Locked = !this.Locked;
            this.UpdateUI ();
            return true;
        }

        /// <summary/>
        public override IResponder GetFirstResponder()
        {
            // The dialog answers commands itself, so routing starts at its OnCommand.
            return this;
        }

        /// <summary/>
        public override bool OnCommand(CommandContext cc)
        {
            var c = cc.Command;
            if (c is ViewRefreshCommand)
            {
                return this.OnViewRefreshCommand(cc);
            }
            if (c is MiscTogglePreviewPaneLockCommand)
            {
                return this.OnMiscTogglePreviewPaneLockCommand (cc);
            }
            return base.OnCommand(cc);
        }
    }
}
