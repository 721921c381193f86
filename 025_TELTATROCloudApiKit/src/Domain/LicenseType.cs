/*
 * License kinds with implicit values: Full 0, Trial 1, Evaluation 2.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum LicenseType
    {
        Full,
        Trial,
        Evaluation
    }
}
