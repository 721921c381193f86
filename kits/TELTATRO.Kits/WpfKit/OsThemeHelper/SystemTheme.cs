using System;
using System.Drawing;
using Microsoft.Win32;

namespace TELTATRO.WpfKit.OsThemeHelper
{
    /// <summary>
    /// The operating system's colour theme (light or dark apps) as the program's views follow it.
    /// Holds no WPF type.
    /// </summary>
    public class SystemTheme
    {
        private const string PersonalizeKey = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";

        public SystemTheme()
        {
            SystemEvents.UserPreferenceChanged += (sender, e) =>
            {
                if (e.Category == UserPreferenceCategory.General || e.Category == UserPreferenceCategory.Color)
                    ThemeChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        /// <summary>
        /// Raised when the user changes the theme or the system colours.
        /// </summary>
        public event EventHandler ThemeChanged;

        /// <summary>
        /// Whether apps are shown dark (Windows' AppsUseLightTheme is 0); false where the setting
        /// is missing.
        /// </summary>
        public bool IsDark => Registry.GetValue(PersonalizeKey, "AppsUseLightTheme", 1) is int light && light == 0;

        /// <summary>
        /// The background of a window in the current theme.
        /// </summary>
        public Color GetBackground()
        {
            return IsDark ? Color.FromArgb(255, 32, 32, 32) : SystemColors.Window;
        }
    }
}
