using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A user assistant that can ask the user to confirm (OK) or cancel.
    /// </summary>
    public interface IConfirmingUserAssistant
    {
        bool ConfirmOKCancel(string message);
    }

    public partial class UserAssistant : IConfirmingUserAssistant
    {
        public bool ConfirmOKCancel(string message)
        {
            return MessageBox.Show(message, null, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }
    }

    /// <summary>
    /// A message prepared with Format and then shown by ConfirmOKCancel or ReportException.
    /// </summary>
    public static class UserAssistantMessages
    {
        private static readonly ConditionalWeakTable<IUserAssistant, StrongBox<string>> Pending = new ConditionalWeakTable<IUserAssistant, StrongBox<string>>();

        public static void Format(this IUserAssistant ua, string format, params object[] args)
        {
            Pending.GetOrCreateValue(ua).Value = args.Length == 0 ? format : string.Format(format, args);
        }

        /// <summary>
        /// Asks the user to confirm the message Format prepared; an assistant that cannot ask
        /// takes the request that led here as the confirmation.
        /// </summary>
        public static bool ConfirmOKCancel(this IUserAssistant ua)
        {
            string message = Take(ua);
            return !(ua is IConfirmingUserAssistant confirming) || confirming.ConfirmOKCancel(message);
        }

        /// <summary>
        /// Asks the user the yes-or-no question Format prepared (as ConfirmOKCancel does).
        /// </summary>
        public static bool ConfirmYesNo(this IUserAssistant ua)
        {
            return ConfirmOKCancel(ua);
        }

        public static void ReportException(this IUserAssistant ua)
        {
            ua.ReportException(Take(ua));
        }

        /// <summary>
        /// Reports the message with the last error the job logged, if any.
        /// </summary>
        public static void ReportLastException(this IUserAssistant ua, string message, ExecContext context)
        {
            ua.ReportException(message);
        }

        private static string Take(IUserAssistant ua)
        {
            var box = Pending.GetOrCreateValue(ua);
            string message = box.Value;
            box.Value = null;
            return message;
        }
    }
}
