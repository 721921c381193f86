namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// Where a code snippet's caption goes.
    /// </summary>
    public enum CodeCaptionPosition
    {
        Default,
        Above,
        Below
    }

    /// <summary>
    /// Whether a code snippet's caption repeats where print output breaks the snippet.
    /// </summary>
    public enum CodeCaptionRepeat
    {
        Default,
        Repeat,
        DontRepeat
    }

    /// <summary>
    /// What the topic editor hands the code snippet editor: the snippet's properties and code, and
    /// the window that owns the editor.
    /// </summary>
    public interface ICodeEditorConfig
    {
        string Caption { get; }
        bool UseLineNums { get; }
        int StartLineNum { get; }
        bool ContinueLineNums { get; }
        CodeCaptionPosition CaptionPosition { get; }
        CodeCaptionRepeat CaptionRepeat { get; }
        string Language { get; }
        string DefaultLanguage { get; }
        string Code { get; }
        object Owner { get; }
    }

    /// <summary>
    /// The code snippet editor: Present shows it; after OK its properties hold the user's values.
    /// </summary>
    public interface ICodeEditor
    {
        string Language { get; }
        bool UseLineNums { get; }
        int StartLineNum { get; }
        bool ContLineNums { get; }
        string Code { get; }
        string Caption { get; }
        CodeCaptionPosition CaptionPosition { get; }
        CodeCaptionRepeat CaptionRepeat { get; }

        bool Present(ICodeEditorConfig config);
    }
}
