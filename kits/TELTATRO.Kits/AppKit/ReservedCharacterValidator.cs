using System.Linq;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// Checks that a name holds none of the reserved characters, telling the user when it does.
    /// </summary>
    public class ReservedCharacterValidator
    {
        private readonly string _name;
        private readonly char[] _reserved;

        public ReservedCharacterValidator(string name, params char[] reserved)
        {
            _name = name;
            _reserved = reserved;
        }

        /// <summary>
        /// True when the text holds none of the reserved characters; else the user is told which
        /// may not be used and false is returned.
        /// </summary>
        public bool TryValidateWithUI(string text)
        {
            if (text == null || text.IndexOfAny(_reserved) < 0)
                return true;
            UserAssistant.Shared.ReportException(string.Format(TELTATRO.CoreKit.StringManager.Get(typeof(ReservedCharacterValidator), 1, "{0} may not contain these characters: {1}"), _name, string.Join(" ", _reserved.Select(c => c.ToString()))));
            return false;
        }
    }
}
