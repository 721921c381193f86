using TELTATRO.CommonInterfacesKit;
using System.Collections.Generic;

namespace TELTATRO.MsExcelKit
{
    /// <summary>
    /// Extension function class to convert font style to string
    /// </summary>
    public static class FontStyleExtension
    {
        /// <summary>
        /// Gets all available font style flags -> bold, italics, strikeout and underline
        /// </summary>
        public static System.Drawing.FontStyle[] AllStyles
        {
            // Returns a new array on every call, so callers cannot alter the shared set.
            get
            {
                return new System.Drawing.FontStyle[] { System.Drawing.FontStyle.Bold, System.Drawing.FontStyle.Italic,
                System.Drawing.FontStyle.Strikeout, System.Drawing.FontStyle.Underline};
            }
        }

        private static Dictionary<System.Drawing.FontStyle, string> mStyleDict = new Dictionary<System.Drawing.FontStyle, string>();
        private static Dictionary<System.Drawing.FontStyle, string> mWeightDict = new Dictionary<System.Drawing.FontStyle, string>();
        private static Dictionary<System.Drawing.FontStyle, string> mTextDecorationDict = new Dictionary<System.Drawing.FontStyle, string>();

        /// <summary>
        /// The dictionaries are filled once, before any extension method first runs.
        /// </summary>
        static FontStyleExtension()
        {
            mStyleDict[System.Drawing.FontStyle.Regular] = "normal";
            mStyleDict[System.Drawing.FontStyle.Italic] = "italic";
            mWeightDict[System.Drawing.FontStyle.Regular] = "normal";
            mWeightDict[System.Drawing.FontStyle.Bold] = "bold";
            mTextDecorationDict[System.Drawing.FontStyle.Regular] = "normal";
            mTextDecorationDict[System.Drawing.FontStyle.Strikeout] = "line-through";
            mTextDecorationDict[System.Drawing.FontStyle.Underline] = "underline";
        }


        /// <summary>
        /// Converts a FontStyle to string for css property definition
        /// </summary>
        public static string ToTableFontStyleString(this System.Drawing.FontStyle style)
        {
            // Checks each flag separately, so a combined style such as Bold | Italic still gives
            // "italic".
            foreach (var fontStyleFlag in AllStyles)
            {
                var style_trimmed = style & fontStyleFlag;
                if (style_trimmed != System.Drawing.FontStyle.Regular && mStyleDict.ContainsKey(style_trimmed))
                    return mStyleDict[style_trimmed];
            }
            return "normal";
        }
        /// <summary>
        /// Converts a FontStyle to string for css property definition
        /// </summary>
        public static string ToTableFontWeightString(this System.Drawing.FontStyle style)
        {
            // Gives "bold" whenever the Bold flag is set, whatever other flags accompany it.
            foreach (var fontStyleFlag in AllStyles)
            {
                var style_trimmed = style & fontStyleFlag;
                if (style_trimmed != System.Drawing.FontStyle.Regular && mWeightDict.ContainsKey(style_trimmed))
                    return mWeightDict[style_trimmed];
            }
            return "normal";
        }
        /// <summary>
        /// Converts a FontStyle to string for css property definition
        /// </summary>
        public static string ToTableTextDecorationString(this System.Drawing.FontStyle style)
        {
            // Checks each flag separately, so a combined style such as Bold | Underline still gives
            // "underline".
            foreach (var fontStyleFlag in AllStyles)
            {
                var style_trimmed = style & fontStyleFlag;
                if (style_trimmed != System.Drawing.FontStyle.Regular && mTextDecorationDict.ContainsKey(style_trimmed))
                    return mTextDecorationDict[style_trimmed];
            }
            return "normal";
        }
    }
}
