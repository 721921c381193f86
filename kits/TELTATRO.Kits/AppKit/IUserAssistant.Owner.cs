using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial interface IUserAssistant
    {
        /// <summary>
        /// The window the assistant's dialogs belong to; null in a program without windows.
        /// </summary>
        Control Owner { get; }
    }

    public partial class UserAssistant
    {
        public Control Owner { get; set; }
    }
}
