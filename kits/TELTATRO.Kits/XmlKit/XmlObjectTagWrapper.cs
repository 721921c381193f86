using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// Reads a media element (video, object, iframe, embed): the address of its media, and the
    /// embed, id and thumbnail addresses of an online (YouTube, Vimeo) video.
    /// </summary>
    public static class XmlObjectTagWrapper
    {
        private static readonly Regex YouTubeId = new Regex(@"(?:youtube(?:-nocookie)?\.com/(?:embed/|v/|watch\?(?:.*&)?v=)|youtu\.be/)([-_a-zA-Z0-9]{6,})");
        private static readonly Regex VimeoId = new Regex(@"vimeo\.com/(?:video/)?([0-9]+)");

        /// <summary>
        /// The element's src (or an object's data, a movie param's value, a source child's src).
        /// </summary>
        public static string LookupMediaUrl(XmlNode node)
        {
            var element = node as XmlElement;
            if (element == null)
                return null;
            foreach (string name in new[] { "src", "data" })
            {
                if (element.HasAttribute(name))
                    return element.GetAttribute(name);
            }
            var child = element.SelectSingleNode("*[local-name()='source' and @src]/@src | *[local-name()='param' and @name='movie']/@value");
            return child?.Value;
        }

        public static string GetVideoId(IUrl url)
        {
            string text = url?.ToString() ?? string.Empty;
            var match = YouTubeId.Match(text);
            if (!match.Success)
                match = VimeoId.Match(text);
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// The address that plays the video in a frame; other addresses as they are.
        /// </summary>
        public static IUrl GetEmbedUrl(IUrl url)
        {
            string text = url?.ToString() ?? string.Empty;
            string id = GetVideoId(url);
            if (id == null)
                return url;
            return new Url(YouTubeId.IsMatch(text) ? "https://www.youtube.com/embed/" + id : "https://player.vimeo.com/video/" + id);
        }

        public static IUrl GetYouTubeThumbnailUrl(string videoId)
        {
            return string.IsNullOrEmpty(videoId) ? null : new Url("https://img.youtube.com/vi/" + videoId + "/0.jpg");
        }
    }
}
