using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class DialogPanel
    {
        /// <summary>
        /// Called once the dialog the panel is placed in is shown (to load what the panel lists
        /// from a server, say).
        /// </summary>
        protected virtual Task OnDialogShownAsync(EventArgs e)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when the user picks another item of one of the panel's lists, before the panel
        /// handles the change (OnControlSelectedIndexChangedAsync).
        /// </summary>
        protected virtual Task OnControlSelectedIndexChangingAsync(Control c)
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnControlSelectedIndexChangedAsync(Control c)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Hooks the dialog's Shown and the selection changes of the panel's combo boxes and list
        /// boxes that the user makes (not those the dialog makes while it sets the controls).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (FindForm() is Form form)
                form.Shown += async (o, args) => await OnDialogShownAsync(args);
            foreach (var combo in Dialog.Descendants<ComboBox>(this))
                combo.SelectedIndexChanged += async (o, args) => await SelectedIndexChangedAsync(combo);
            foreach (var list in Dialog.Descendants<ListBox>(this))
                list.SelectedIndexChanged += async (o, args) => await SelectedIndexChangedAsync(list);
        }

        private async Task SelectedIndexChangedAsync(Control control)
        {
            if (Dialog != null && Dialog.InSetControl > 0)
                return;
            await OnControlSelectedIndexChangingAsync(control);
            await OnControlSelectedIndexChangedAsync(control);
        }
    }
}
