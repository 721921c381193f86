using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public static class UserAssistantPrompt
    {
        /// <summary>
        /// Shows a message with the buttons and icon given (over the assistant's window when
        /// owned) and returns the button chosen; details, when given, follow the message. An
        /// assistant without windows tells it as Prompt does and returns OK.
        /// </summary>
        public static DialogResult Prompt(this IUserAssistant ua, string message, string title, string details, MessageBoxButtons buttons, MessageBoxIcon icon, bool owned)
        {
            string text = string.IsNullOrEmpty(details) ? message : message + "\n\n" + details;
            if (!(ua is UserAssistant))
            {
                ua.Prompt(text, title);
                return DialogResult.OK;
            }
            return owned && ua.Owner != null
                ? MessageBox.Show(ua.Owner, text, title, buttons, icon)
                : MessageBox.Show(text, title, buttons, icon);
        }
    }
}
