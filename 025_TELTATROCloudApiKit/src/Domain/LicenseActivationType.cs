/*
 * Activation states of a license, numbered implicitly from Pending at 0.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum LicenseActivationType
    {
        Pending,

        Active,

        Inactive
    }
}
