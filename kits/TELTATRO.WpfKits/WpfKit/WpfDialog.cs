using System;
using System.Windows;
using TELTATRO.AppKit;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// Base of the product's WPF dialogs: the first link of their command chain, with a help
    /// topic, cleaned up when closed.
    /// </summary>
    public class WpfDialog : Window, IResponder, IResponderController
    {
        public string HelpSystemCSHID { get; set; }

        public virtual IResponder GetFirstResponder()
        {
            return this;
        }

        public virtual IResponder GetNextResponder()
        {
            return CommandRouter.FindNextResponder(this);
        }

        public virtual void UpdateUI()
        {
        }

        public virtual bool OnCommand(CommandContext cc)
        {
            return false;
        }

        protected virtual void CleanUp()
        {
        }

        protected override void OnClosed(EventArgs e)
        {
            CleanUp();
            base.OnClosed(e);
        }
    }
}
