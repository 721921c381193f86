using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// How the program tells the user about errors and asks for attention.
    /// </summary>
    public partial interface IUserAssistant
    {
        void ReportException(string message, string title = null);

        void Prompt(string message, string title);
    }

    /// <summary>
    /// The user assistant of a desktop program: message boxes. Shared is the one dialogs use
    /// when none is given to them; a program without windows replaces it.
    /// </summary>
    public partial class UserAssistant : IUserAssistant
    {
        public static IUserAssistant Shared { get; set; } = new UserAssistant();

        public void ReportException(string message, string title = null)
        {
            MessageBox.Show(message, title ?? SharedStrings.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void Prompt(string message, string title)
        {
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
