/*
 * Every public method passes a fixed lowercase attribute name to Has, GetBool or GetInt. A null
 * node, a non-element node or a missing attribute therefore gives false or the caller's default.
 */
using System.Xml;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// The playing settings of a video element, from its attributes (HTML's autoplay, loop,
    /// muted, and the object/embed spellings autostart, playcount, mute, volume, fullscreen).
    /// A present attribute with no value or its own name counts as true.
    /// </summary>
    public static class VideoHelper
    {
        public static bool HasVideoAutoPlayAttribute(XmlNode node) => Has(node, "autoplay");
        public static bool HasVideoAutoStartAttribute(XmlNode node) => Has(node, "autostart");
        public static bool HasVideoLoopAttribute(XmlNode node) => Has(node, "loop");
        public static bool HasVideoPlayCountAttribute(XmlNode node) => Has(node, "playcount");
        public static bool HasVideoMuteAttribute(XmlNode node) => Has(node, "mute");
        public static bool HasVideoMutedAttribute(XmlNode node) => Has(node, "muted");
        public static bool HasVideoVolumeAttribute(XmlNode node) => Has(node, "volume");

        public static bool GetVideoAutoPlayBool(XmlNode node, bool defaultValue) => GetBool(node, "autoplay", defaultValue);
        public static bool GetVideoAutoStartBool(XmlNode node, bool defaultValue) => GetBool(node, "autostart", defaultValue);
        public static bool GetVideoLoopBool(XmlNode node, bool defaultValue) => GetBool(node, "loop", defaultValue);
        public static bool GetVideoMuteBool(XmlNode node, bool defaultValue) => GetBool(node, "mute", defaultValue);
        public static bool GetVideoMutedBool(XmlNode node, bool defaultValue) => GetBool(node, "muted", defaultValue);
        public static bool GetVideoFullScreenBool(XmlNode node, bool defaultValue) => GetBool(node, "fullscreen", defaultValue);
        public static int GetVideoPlayCountInt(XmlNode node, int defaultValue) => GetInt(node, "playcount", defaultValue);
        public static int GetVideoVolumeInt(XmlNode node, int defaultValue) => GetInt(node, "volume", defaultValue);

        /// <summary>
        /// The as-cast turns a null or non-element node into false, which is why GetBool and GetInt
        /// can cast to XmlElement after calling this without throwing.
        /// </summary>
        private static bool Has(XmlNode node, string name) => (node as XmlElement)?.HasAttribute(name) == true;

        private static bool GetBool(XmlNode node, string name, bool defaultValue)
        {
            if (!Has(node, name))
                return defaultValue;
            // Trimming and lower-casing let " TRUE " or "AutoPlay" match. Comparing with name
            // works only because every name passed is lowercase.
            string value = ((XmlElement)node).GetAttribute(name).Trim().ToLowerInvariant();
            // For example, autoplay="" and autoplay="autoplay" both give true, as HTML treats
            // them.
            if (value.Length == 0 || value == name || value == "true" || value == "1")
                return true;
            // Any other value, such as "yes" or "off", returns the default rather than false:
            // GetBool(node, "loop", true) with loop="off" gives true.
            return value == "false" || value == "0" ? false : defaultValue;
        }

        private static int GetInt(XmlNode node, string name, int defaultValue)
        {
            // The value is not checked for range: volume="50" gives 50, volume="-1" gives -1, and
            // volume="50%" gives the default.
            return Has(node, name) && int.TryParse(((XmlElement)node).GetAttribute(name), out int value) ? value : defaultValue;
        }
    }
}
