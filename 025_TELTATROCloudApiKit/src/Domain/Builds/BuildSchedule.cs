/*
 * Holds a recurring build time for one output target: an hour and minute in a named time zone,
 * plus one flag per weekday.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    public class BuildSchedule
    {
        public OutputTarget OutputTarget { get; set; }

        public int OutputTargetId { get; set; }

        public byte RunBuildOnMinute { get; set; }

        public byte RunBuildOnHour { get; set; }

        /// <summary>
        /// The time zone is stored as a string identifier.
        /// </summary>
        public string RunBuildOnTimeZone { get; set; }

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
