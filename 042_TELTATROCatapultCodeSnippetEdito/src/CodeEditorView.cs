/*
 * Provides the modal window for editing a code snippet and its caption, and takes part in the
 * application's command routing. The caller must call Initialize after construction to supply the
 * config, which seeds the language list, the view model and the editor text. OK and Cancel set
 * DialogResult for the caller to read. F1 opens context help. Undo and Redo commands are forwarded
 * to the embedded text editor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using TELTATRO.AppKit;
using TELTATRO.AvalonEditKit.Highlighting;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.WpfKit;
using MahApps.Metro.Controls;

namespace TELTATRO.CatapultCodeSnippetEditorKit {
    /// <summary>
    /// Interaction logic for CodeEditorView.xaml
    /// </summary>
    public partial class CodeEditorView : MetroWindow, IResponder, IResponderController {
        public CodeEditorView() {
            InitializeComponent();

            // Focus goes to the caption box once the window has loaded, since controls cannot take
            // focus before that.
            Loaded += (sender, e) => CaptionInput.Focus();
            KeyDown += OnKeyDown;
        }

        /// <summary>
        /// Initialize what our view needs. Needs to be seperate due to design mode calling our
        /// constructor, but we need the CSHA to initialize from the editor config.
        /// </summary>
        public void Initialize(ICodeEditorConfig config) {
            // The same wrapper instance is inserted first in the language list and passed to the
            // view model, whose Language property recognizes it by type and reports null.
            var defaultDef = new McDefaultHighlightingWrapper(config.DefaultLanguage);
            CodeLanguagesItemsSource.Insert(0, defaultDef);
            DataContext = new CodeViewModel(config, textEditor, defaultDef);

            // An icon set in XAML is kept; only a missing one is replaced by the application icon.
            if (Icon == null) {
                Icon = WpfImageManager.LoadApplicationResource(WpfApplication.Shared.IconUrl);
            }

            // Empty or null code leaves the editor's existing text untouched.
            if (!string.IsNullOrEmpty(config.Code)) {
                textEditor.Text = config.Code;
            }
        }

        void OnPressOkay(object sender, RoutedEventArgs args) {
            // CodeEditor.Present treats only a true DialogResult as confirmation.
            DialogResult = true;
            Close();
        }

        void OnPressCancel(object sender, RoutedEventArgs args) {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Open help system to our CSH.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.F1) {
                OpenHelpSystem(sender, e);
            }
        }

        /// <summary>
        /// Open help system to our CSH.
        /// </summary>
        private void OpenHelpSystem(object sender, RoutedEventArgs args) {
            var url = TELTATRO.AppKit.Application.Shared.PrimaryEditor.LookupCSHID("Code_Editor");
            // The help dialog opens on the monitor that holds this window, found from its native
            // handle.
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            TELTATRO.AppKit.Application.Shared.PrimaryEditor.HelpViewer.OpenDialogHelp(url, screen);
        }

        public IResponder GetNextResponder() {
            // The chain continues at the logical parent of this window.
            return CommandRouter.FindResponder(this.Parent);
        }

        public IResponder GetFirstResponder() {
            var elem = FocusHelper.GetFocusedElement(this);
            // The focused element's responder handles commands first; with no focused element, the
            // window itself is the first responder.
            return (elem != null) ? CommandRouter.FindResponder(elem) : this;
        }

        /// <summary>
        /// Only Undo and Redo are handled; false for any other command lets routing move on to the
        /// next responder.
        /// </summary>
        public bool OnCommand(CommandContext cc) {
            if (cc.Command is EditUndoCommand) {
                return OnEditUndoCommand(cc);
            }
            if (cc.Command is EditRedoCommand) {
                return OnEditRedoCommand(cc);
            }
            return false;
        }

        public void UpdateUI() {
        }

        private bool OnEditUndoCommand(CommandContext cc) {
            // During an update pass the command only reports whether it can run; otherwise it
            // runs. Returning true in both cases marks it as handled here.
            if (cc.InUpdate) {
                cc.Enabled = textEditor?.CanUndo ?? false;
            }
            else {
                textEditor.Undo();
            }
            return true;
        }

        private bool OnEditRedoCommand(CommandContext cc) {
            if (cc.InUpdate) {
                cc.Enabled = textEditor?.CanRedo ?? false;
            }
            else {
                textEditor.Redo();
            }
            return true;
        }
    }
}
