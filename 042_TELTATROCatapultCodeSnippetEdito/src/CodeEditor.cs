/*
 * Shows the snippet editor as a modal dialog and, only when the user confirms, copies the edited
 * language, line-numbering, code and caption settings into its own read-only properties. Present
 * builds and initializes the view, blocks on ShowDialog, then reads the view model that Initialize
 * attached as the view's DataContext.
 */
using TELTATRO.AppKit;

namespace TELTATRO.CatapultCodeSnippetEditorKit {
    internal class CodeEditor : CommonInterfacesKit.ICodeEditor {
        #region Implementation
        // ICodeEditor
        public string Language { get; private set; }
        public bool UseLineNums { get; private set; }
        public int StartLineNum { get; private set; }
        public bool ContLineNums { get; private set; }
        public string Code { get; private set; }

        public string Caption { get; private set; }
        public CommonInterfacesKit.CodeCaptionPosition CaptionPosition { get; private set; }
        public CommonInterfacesKit.CodeCaptionRepeat CaptionRepeat { get; private set; }

        public bool Present(CommonInterfacesKit.ICodeEditorConfig config) {
            CodeEditorView cev = new CodeEditorView();
            // Owner is the nearest Window ancestor of the config's owner, so the dialog is
            // parented to the window hosting the caller.
            cev.Owner = Application.Shared.WpfIntegrationController.FindAncestor<System.Windows.Window>(config.Owner);
            cev.Initialize(config);

            cev.ShowDialog();
            // DialogResult is nullable; closing the window any way other than OK leaves it false
            // or null, and both count as cancel.
            bool _okay = cev.DialogResult == true;

            // On cancel nothing is copied, so the properties keep whatever an earlier successful
            // Present stored, or their defaults.
            if (_okay) {
                CodeViewModel cVm = cev.DataContext as CodeViewModel;
                Language = cVm.Language;
                UseLineNums = cVm.UseLineNums;
                StartLineNum = cVm.StartLineNum;
                ContLineNums = cVm.ContinueLineNums;
                Code = cVm.Code;
                Caption = cVm.Caption;
                CaptionPosition = cVm.CaptionPosition;
                CaptionRepeat = cVm.CaptionRepeat;
            }

            return _okay;
        }
        #endregion
    }
}
