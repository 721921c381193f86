using System.Text.RegularExpressions;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// Finds MathML in text (an equation copied from an Office program).
    /// </summary>
    public static partial class MathMLHelpers
    {
        private static readonly Regex MathElement = new Regex(@"<(?<prefix>[A-Za-z_][\w.-]*:)?math\b.*?</\k<prefix>math>", RegexOptions.Singleline);

        /// <summary>
        /// The first math element (with any namespace prefix) in the text; null when it has none.
        /// </summary>
        public static string Extract(string text)
        {
            var match = MathElement.Match(text ?? string.Empty);
            return match.Success ? match.Value : null;
        }
    }
}
