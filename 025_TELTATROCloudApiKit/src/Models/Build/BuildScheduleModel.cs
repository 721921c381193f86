/*
 * Holds one output target's weekly build schedule as plain settable properties: a time of day, a
 * time-zone name and one flag per weekday; nothing here checks or combines them.
 */
namespace TELTATRO.CloudApiKit.Models.Build
{
    /// <summary>
    /// Weekly schedule of an output target's builds (hour and minute in RunBuildOnTimeZone).
    /// </summary>
    public class BuildScheduleModel
    {
        public int OutputTargetId { get; set; }

        /// <summary>
        /// A byte, so this class accepts any value from 0 to 255 here and for the hour, not only
        /// real minutes or hours.
        /// </summary>
        public byte RunBuildOnMinute { get; set; }

        public byte RunBuildOnHour { get; set; }

        public string RunBuildOnTimeZone { get; set; }

        /// <summary>
        /// Each weekday flag is set on its own, so any mix of days, or none, can be stored.
        /// </summary>
        public bool Sunday { get; set; }

        public bool Monday { get; set; }

        public bool Tuesday { get; set; }

        public bool Wednesday { get; set; }

        public bool Thursday { get; set; }

        public bool Friday { get; set; }

        public bool Saturday { get; set; }

        public bool BuildEventNoChanges { get; set; }
    }
}
