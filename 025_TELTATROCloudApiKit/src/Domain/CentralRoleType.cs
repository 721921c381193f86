/*
 * Central role kinds, stored with explicit integer values starting at 0.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum CentralRoleType
    {
        Author = 0,
        Reviewer = 1,
        Viewer = 2
    }
}
