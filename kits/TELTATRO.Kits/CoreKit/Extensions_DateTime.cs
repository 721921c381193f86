using System;
using System.Globalization;

namespace TELTATRO.CoreKit
{
    public static class Extensions_DateTime
    {
        /// <summary>
        /// The time as ISO 8601 text in UTC ("2024-03-01T10:00:00Z").
        /// </summary>
        public static string ToIso8601(this DateTime time)
        {
            return time.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The time ISO 8601 text names (as UTC); null for empty or unreadable text.
        /// </summary>
        public static DateTime? FromIso8601(this string text)
        {
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var time)
                ? time
                : (DateTime?)null;
        }
    }
}
