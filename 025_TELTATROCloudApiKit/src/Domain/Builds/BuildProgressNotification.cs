/*
 * Records one progress update for a build as Value against MaxValue, with target, timing and
 * process data; unlike BuildNotification it does not derive from Entity.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    using System;

    public class BuildProgressNotification
    {
        public string Target { get; set; }

        public string ParentTarget { get; set; }

        /// <summary>
        /// Gets or sets the buildid.
        /// </summary>
        public int BuildId { get; set; }

        public Build Build { get; set; }

        /// <summary>
        /// Value, MaxValue and Dx are nullable, so an update may leave any of them out.
        /// </summary>
        public int? Value { get; set; }

        public int? MaxValue { get; set; }

        public int? Dx { get; set; }

        public string PublishKey { get; set; }

        public DateTime StartTime { get; set; }

        public int ProcessId { get; set; }
    }
}
