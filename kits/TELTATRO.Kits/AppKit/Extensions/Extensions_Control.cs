using System.Windows.Forms;

namespace TELTATRO.AppKit.Extensions
{
    public static class Extensions_Control
    {
        /// <summary>
        /// Shows that the control's content is being fetched: a wait cursor over it.
        /// </summary>
        public static void ShowLoadingIndicator(this Control control)
        {
            control.UseWaitCursor = true;
        }

        public static void HideLoadingIndicator(this Control control)
        {
            control.UseWaitCursor = false;
        }
    }
}
