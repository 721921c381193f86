using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Values and lists as the dialogs keep their recent choices.
    /// </summary>
    public partial class Registry
    {
        public string GetString(string name, string defaultValue)
        {
            // A name with '/' may also be "Key/Sub/Name", a value of a key below this one.
            return GetAttributeString(name) ?? GetValueAtPath(name) ?? defaultValue;
        }

        public void Set(string name, string value)
        {
            SetAttribute(name, value);
        }

        /// <summary>
        /// The list this key names in its parent (what the parent's SetList of the key's name
        /// wrote).
        /// </summary>
        public StringList GetStringList()
        {
            if (_path.Length == 0)
                return new StringList();
            return new Registry(_file, _path.Take(_path.Length - 1).ToArray()).GetStringList(_path[_path.Length - 1]);
        }
    }
}
