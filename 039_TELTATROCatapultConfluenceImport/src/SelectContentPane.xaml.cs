/*
 * Shows a preview of the page chosen in the content tree. When the selection changes to a page
 * node, the page is fetched through the selector's client. Its rendered body is wrapped in a UTF-8
 * HTML shell, written to a temporary .htm file, and loaded into the embedded browser.
 */
using TELTATRO.AppKit;
using TELTATRO.AppKit.WebBrowser;
using TELTATRO.CatapultConfluenceImportKit;
using TELTATRO.CoreKit;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Models = TELTATRO.CatapultConfluenceImportKit.Models;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public partial class SelectContentPane : UserControl
    {
        public IWebBrowser WebBrowser
        {
            get { return BrowserPanel?.WebBrowser; }
        }

        public SelectContentPane()
        {
            InitializeComponent();
            // Until a page is chosen, the browser shows instructions.
            WebBrowser.DocumentText = "<html><head><meta charset=\"utf-8\" /></head><body>" + S.Get(2, "Select the items to import. When you select a file, a preview is shown.") + "</body></html>";
            ContentSelectorControl.TreeView.SelectedItemChanged += async (sender, e) =>
            {
                // Folder nodes are ignored; only page nodes produce a preview.
                if (!(e.NewValue is PageViewModel vm))
                    return;

                Models.Content content = await vm.ContentSelector.Client.TryGetPageAsync(vm.Content.ID);
                // If the fetch fails, the previous preview stays visible.
                if (content == null)
                    return;
                // Each selection writes a new temporary file.
                var tmpFile = Url.GenerateTemporary("htm");
                FileSystem.Shared.WriteToDisk(@"<html><head><meta charset=""utf-8"" /></head><body>" + content.Body.View.Value + "</body>", tmpFile);
                WebBrowser.Address = tmpFile.ToFileSystemPath();
            };
        }
    }
}
