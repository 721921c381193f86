namespace TELTATRO.AppKit
{
    public static class Extensions_UserAssistant
    {
        /// <summary>
        /// Shows a message the user acknowledges with OK.
        /// </summary>
        public static void ConfirmOK(this IUserAssistant ua, string message)
        {
            ua.Prompt(message, null);
        }
    }
}
