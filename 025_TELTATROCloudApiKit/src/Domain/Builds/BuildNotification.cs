/*
 * Records one notification raised during a build and ties it to that build through BuildId. It is
 * classified by several enums from the config namespace: the notification target, process status,
 * process state, notification type and event type.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    using System;

    using TELTATRO.CloudApiKit.Domain.Builds.Config;

    public class BuildNotification : Entity
    {
        public NotificationTarget NotificationTarget { get; set; }

        public ProcessStatus ProcessStatus { get; set; }

        public ProcessState ProcessState { get; set; }

        public string Target { get; set; }

        public string ParentTarget { get; set; }

        public string Message { get; set; }

        public string Notification { get; set; }

        public string LongMessage { get; set; }

        public string File { get; set; }

        public string OutputPath { get; set; }

        public BuildNotificationType NotificationType { get; set; }

        /// <summary>
        /// Warnings, Errors and IgnoredWarnings are nullable, so a notification can leave a count
        /// unset rather than report zero.
        /// </summary>
        public int? Warnings { get; set; }

        public int? Errors { get; set; }

        public int? IgnoredWarnings { get; set; }

        public DateTime StartTime { get; set; }
        
        /// <summary>
        /// Gets or sets the buildid.
        /// </summary>
        public int BuildId { get; set; }

        public Build Build { get; set; }

        /// <summary>
        /// CharLength, CharIndex and LineIndex are plain ints, so an unset position reads as 0 and
        /// cannot be told apart from a real zero.
        /// </summary>
        public int CharLength { get; set; }

        public int CharIndex { get; set; }

        public int LineIndex { get; set; }

        /// <summary>
        /// Gets or sets the subsystem.
        /// </summary>
        public string Subsystem { get; set; }

        public int ErrorId { get; set; }

        public BuildEventType EventType { get; set; }
        
        public string PublishKey { get; set; }

        public int ProcessId { get; set; }
    }
}
