/*
 * Ranks audit severity with fixed integer values, Info 0 through CriticalError 3.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum AuditSeverity
    {
        Info = 0,

        Warning = 1,

        Error = 2,

        CriticalError = 3
    }
}
