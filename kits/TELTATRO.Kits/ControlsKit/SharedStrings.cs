using TELTATRO.CoreKit;

namespace TELTATRO.ControlsKit
{
    /// <summary>
    /// Texts the controls share.
    /// </summary>
    public static class SharedStrings
    {
        public static string PreviewText => StringManager.Get(typeof(SharedStrings), 1, " Sample paragraph text.");
    }
}
