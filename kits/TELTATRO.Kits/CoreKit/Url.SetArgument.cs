using System;
using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class Url
    {
        /// <summary>
        /// An empty address.
        /// </summary>
        public Url() : this(string.Empty)
        {
        }

        /// <summary>
        /// Sets an argument of the address's query ("a.xlsx?Worksheet=Sheet1"), replacing one of
        /// that name.
        /// </summary>
        public void SetArgument(string name, object value)
        {
            var pairs = PlainQuery.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(pair => Uri.UnescapeDataString(pair.Split('=')[0]) != name).ToList();
            pairs.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(Convert.ToString(value)));
            Query = string.Join("&", pairs);
        }
    }

    public static partial class UrlNameExtensions
    {
        /// <summary>
        /// The value of an argument of the address's query; the default when it has none.
        /// </summary>
        public static string GetArgument(this IUrl url, string name, string defaultValue)
        {
            return url.ToUrl().GetArgument(name, defaultValue);
        }
    }
}
