using CefSharp;
using CefSharp.Handler;

namespace TELTATRO.ChromiumKit.ResourceHandlers
{
    /// <summary>
    /// The browser's context menu: only the editing commands (undo, cut, copy, paste, select
    /// all); navigation, printing and view-source are left to the program.
    /// </summary>
    public class ChromiumContextMenu : ContextMenuHandler
    {
        protected override void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            for (int i = model.Count - 1; i >= 0; i--)
            {
                switch (model.GetCommandIdAt(i))
                {
                    case CefMenuCommand.Undo:
                    case CefMenuCommand.Redo:
                    case CefMenuCommand.Cut:
                    case CefMenuCommand.Copy:
                    case CefMenuCommand.Paste:
                    case CefMenuCommand.Delete:
                    case CefMenuCommand.SelectAll:
                        break;
                    default:
                        model.RemoveAt(i);
                        break;
                }
            }
        }
    }
}
