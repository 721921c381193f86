namespace TELTATRO.CloudApiKit.Domain.Builds.Config
{
    using TELTATRO.CloudApiKit.Domain.Builds.Config;

    /// <summary>
    /// Describes the Notification Target of a ProcessInfo. It describes the actual
    /// type of NotificationInfo.
    /// </summary>
    public enum NotificationTarget
    {
        /// <summary>
        /// Not specified string
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Progress.
        /// </summary>
        Progress,

        /// <summary>
        /// All normal log messages.
        /// </summary>
        Log,

        /// <summary>
        /// All build messages.
        /// </summary>
        Build,

        /// <summary>
        /// All publish messages.
        /// </summary>
        Publish,

        /// <summary>
        /// PreBiuld, PostBuild, PreBatchJob, PostBatchJob invocations.
        /// </summary>
        BatchBuild,

        /// <summary>
        /// Target being built (begin and end of target).
        /// </summary>
        Target
    }

    /// <summary>
    /// Describes the state of build process.
    /// </summary>
    public enum ProcessState
    {
        /// <summary>
        /// Undefined state
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Build was termianted abnormally.
        /// </summary>
        Failed,

        /// <summary>
        /// Build is in that state (we're receiving the events with progress).
        /// </summary>
        Building,

        /// <summary>
        /// Build finished (either successfuly or failed).
        /// </summary>
        Complete,

        /// <summary>
        /// Build was aborted by user.
        /// </summary>
        Cancelled
    }

    /// <summary>
    /// Describes the state of build process.
    /// </summary>
    public enum ProcessStatus
    {
        /// <summary>
        /// State of process has not been defined yed
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Process is running.
        /// </summary>
        Running,

        /// <summary>
        /// Process has exited without abortion.
        /// </summary>
        Finished,

        /// <summary>
        /// Process did not exit gracefully.
        /// </summary>
        Terminated
    }

    /// <summary>
    /// Describes notificaiton severity.
    /// </summary>
    public enum BuildNotificationType
    {
        /// <summary>
        /// Notification is not filled at all.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Description of Message
        /// </summary>
        Message = 1,

        /// <summary>
        /// Description of Warning
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Description of Error
        /// </summary>
        Error = 3,

        /// <summary>
        /// Describes which Topic has failed to publish
        /// </summary>
        failed = 4
    }

    /// <summary>
    /// Describes the message type string.
    /// </summary>
    public enum BuildEventType
    {
        /// <summary>
        /// Explicit values match the message type numbers carried in build events.
        /// </summary>
        Unknown = 0,
        IncProgress = 1,
        IncProgress2 = 2,
        SetProgress = 3,
        SetProgress2 = 4,
        Log = 5,
        LogCompileStatus = 6,
        BuildStart = 7,
        BuildComplete = 8,
        BuildFailed = 9,
        PublishStart = 10,
        PublishComplete = 11,
        PublishFailed = 12,
        BatchBuildStarted = 13,
        BatchBuildComplete = 14,
        TargetStart = 15,
        TargetComplete = 16,
        BuildCancelled = 17
    }
}
