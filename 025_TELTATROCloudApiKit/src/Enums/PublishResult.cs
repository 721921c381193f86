/*
 * Publish outcomes; Failed is 0, so an unset result reads as Failed.
 */
namespace TELTATRO.CloudApiKit.Enums
{
    public enum PublishResult
    {
        Failed,

        Complete,

        Canceled,

        Aborted
    }
}
