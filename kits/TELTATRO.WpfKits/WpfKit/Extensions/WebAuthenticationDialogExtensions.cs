using TELTATRO.WpfKit.Dialogs;

namespace TELTATRO.WpfKit.Extensions
{
    public static class WebAuthenticationDialogExtensions
    {
        /// <summary>
        /// Shows the dialog over the application's active window.
        /// </summary>
        public static void SetOwner(this WebAuthenticationDialog dialog)
        {
            var active = System.Windows.Forms.Form.ActiveForm;
            if (active != null)
                dialog.OwnerHandle = active.Handle;
        }
    }
}
