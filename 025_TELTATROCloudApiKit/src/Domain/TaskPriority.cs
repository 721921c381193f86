/*
 * Groups the task enums for milestone, priority, status and type; each is numbered implicitly from
 * 0, so Low is 0 and High is 2.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum TaskMilestone
    {
        ToDo,

        InProgress,

        Completed
    }

    public enum TaskPriority
    {
        Low,

        Medium,

        High
    }

    public enum TaskStatus
    {
        Sent,

        Received,

        Completed,

        SentBack
    }

    public enum TaskType
    {
        Standard,

        ReviewPackage
    }
}
