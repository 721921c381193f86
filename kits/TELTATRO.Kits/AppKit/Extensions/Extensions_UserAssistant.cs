using System.Windows.Forms;

namespace TELTATRO.AppKit.Extensions
{
    public static class Extensions_UserAssistant
    {
        /// <summary>
        /// Tells the user the message under the title: reported as an error when isError (or the
        /// icon is an error's), else shown. The user assistant's messages have OK alone, so the
        /// answer is OK; the check box text and owner are not shown by it.
        /// </summary>
        public static DialogResult Prompt(this IUserAssistant ua, string message, string title, string checkBoxText, MessageBoxButtons buttons,
            MessageBoxIcon icon, bool isError, IWin32Window owner = null)
        {
            if (isError || icon == MessageBoxIcon.Error)
                ua.ReportException(message, title);
            else
                ua.Prompt(message, title);
            return DialogResult.OK;
        }
    }
}
