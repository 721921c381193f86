namespace TELTATRO.CssKit
{
    public partial class Value
    {
        /// <summary>
        /// The text read as a boolean ("true"/"false", any case); the default when it is none.
        /// </summary>
        public static bool GetBooleanValue(string text, bool defaultValue)
        {
            return bool.TryParse(text?.Trim(), out bool value) ? value : defaultValue;
        }
    }
}
