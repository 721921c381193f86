using System;

namespace TELTATRO.CoreKit
{
    public partial class Url
    {
        /// <summary>
        /// The text as an absolute Url ("https://host/path"); false when it is not one.
        /// </summary>
        public static bool TryParse(string text, out Url url)
        {
            url = Uri.TryCreate(text, UriKind.Absolute, out var uri) ? new Url(uri) : null;
            return url != null;
        }
    }
}
