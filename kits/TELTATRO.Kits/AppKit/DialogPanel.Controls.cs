using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class DialogPanel
    {
        /// <summary>
        /// Called when a button of the panel is clicked; the panel then updates its controls
        /// (OnUpdateUI with that button).
        /// </summary>
        protected virtual Task OnControlClickedAsync(Control c)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Enables and shows the panel's controls to suit its state; c is the control whose click
        /// or change prompted it (null once the panel is initialised).
        /// </summary>
        protected virtual void OnUpdateUI(Control c)
        {
        }

        /// <summary>
        /// Hooks the panel's buttons (click, then update) and check boxes (update on change), and
        /// updates the panel once its dialog is shown (its values loaded).
        /// </summary>
        private void HookControls()
        {
            foreach (var button in Dialog.Descendants<Button>(this))
            {
                button.Click += async (o, e) =>
                {
                    await OnControlClickedAsync(button);
                    OnUpdateUI(button);
                };
            }
            foreach (var check in Dialog.Descendants<CheckBox>(this))
                check.CheckedChanged += (o, e) => OnUpdateUI(check);
            Dialog.Shown += (o, e) => OnUpdateUI(null);
        }
    }
}
