using System;
using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class Url
    {
        /// <summary>
        /// The value of an argument of the address's query ("a.xlsx?Worksheet=Sheet1"), unescaped;
        /// the default when it has none.
        /// </summary>
        public string GetArgument(string name, string defaultValue)
        {
            foreach (string pair in PlainQuery.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                if (Uri.UnescapeDataString(key) == name)
                    return equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1));
            }
            return defaultValue;
        }
    }

    public static partial class UrlNameExtensions
    {
        /// <summary>
        /// The file of that name and extension in the folder.
        /// </summary>
        public static IUrl AddFile(this IUrl folder, string name, string extension)
        {
            return folder.AddFile(name + (string.IsNullOrEmpty(extension) ? string.Empty : "." + extension.TrimStart('.')));
        }
    }
}
