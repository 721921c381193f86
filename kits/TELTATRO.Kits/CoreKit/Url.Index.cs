namespace TELTATRO.CoreKit
{
    public partial interface IUrl
    {
        IUrl ToExtension(string extension);
        Url ToPathOnly();
        IUrl RemoveExtension();
    }

    public partial class Url
    {
        /// <summary>
        /// The title of what the address points to, when whoever collected it knows one (a
        /// topic's title in a search database).
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The address with its extension replaced (or added).
        /// </summary>
        public IUrl ToExtension(string extension)
        {
            Url url = Clone();
            url.Extension = extension;
            return url;
        }

        /// <summary>
        /// The address without query and fragment.
        /// </summary>
        public Url ToPathOnly()
        {
            return IsAbsolute ? new Url(PublicUri.GetLeftPart(System.UriPartial.Path)) : Relative(PlainPath);
        }

        public IUrl RemoveExtension()
        {
            return ToExtension(null);
        }
    }
}
