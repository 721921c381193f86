/*
 * Holds the state the snippet editor dialog binds to and raises change notifications through
 * SetProperty from ViewModelBase. The constructor copies the settings from the editor config and
 * picks a highlighting definition. Code is never stored: it is read live from the text editor
 * passed in, so it always reflects the editor's current text.
 */
using TELTATRO.AvalonEditKit;
using TELTATRO.AvalonEditKit.Highlighting;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultCodeSnippetEditorKit {
    /// <summary>
    /// Our ViewModel that will display our viewmodel data and notify the view of changes to the
    /// data.
    /// </summary>
    public class CodeViewModel : ViewModelBase {
        public string Caption {
            get => this._caption; 
            set => SetProperty(ref _caption, value); 
        }

        public CodeCaptionPosition CaptionPosition {
            get => this._captionPosition;
            set => SetProperty(ref _captionPosition, value);
        }

        public CodeCaptionRepeat CaptionRepeat {
            get => this._captionRepeat;
            set => SetProperty(ref _captionRepeat, value);
        }

        public int StartLineNum {
            get => this._startLineNum;
            set {
                // Values below 1 are ignored and the old number stays. For example, with the field
                // at 5, setting 0 or -3 leaves 5 and raises no notification. The constructor
                // writes the field directly, so this check and the notification do not apply to
                // the config value.
                if (value == _startLineNum || value < 1) {
                    return;
                }

                SetProperty(ref _startLineNum, value);
            }
        }

        public bool UseLineNums {
            get => this._useLineNumbers;
            set => SetProperty(ref _useLineNumbers, value);
        }

        public bool ContinueLineNums {
            get => this._continueLineNumbers;
            set => SetProperty(ref _continueLineNumbers, value);
        }

        /// <summary>
        /// Read from the editor on every access rather than cached.
        /// </summary>
        public string Code => this._textEditor.Text;

        public IHighlightingDefinition HighlightingDefinition {
            get => this._highlightingDefinition;
            set => SetProperty(ref _highlightingDefinition, value);
        }

        /// <summary>
        /// The default wrapper maps to null. Any other definition is turned into its CSS language
        /// name by the highlighting manager.
        /// </summary>
        public string Language =>
            HighlightingDefinition is McDefaultHighlightingWrapper ? null : McHighlightingManager.GetCssLanguageName(HighlightingDefinition);

        public CodeViewModel(ICodeEditorConfig config, TextEditor textEditor, IHighlightingDefinition defaultDef) {
            this._caption = config.Caption;
            this._useLineNumbers = config.UseLineNums;
            this._startLineNum = config.StartLineNum;
            this._continueLineNumbers = config.ContinueLineNums;
            this._textEditor = textEditor;
            this._captionPosition = config.CaptionPosition;
            this._captionRepeat = config.CaptionRepeat;

            // Set up the language.
            if (string.IsNullOrEmpty(config.Language)) {
                this._highlightingDefinition = defaultDef;
            }
            else {
                this._highlightingDefinition = McHighlightingManager.GetDefinition(config.Language);
            }
        }

        private IHighlightingDefinition _highlightingDefinition;
        private string _caption;
        private bool _useLineNumbers;
        private bool _continueLineNumbers;
        private int _startLineNum;
        private CodeCaptionPosition _captionPosition;
        private CodeCaptionRepeat _captionRepeat;
        private TextEditor _textEditor;
    }
}
