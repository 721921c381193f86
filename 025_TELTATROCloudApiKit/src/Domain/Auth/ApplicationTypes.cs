/*
 * Client application kinds, stored with explicit values 0 and 1.
 */
namespace TELTATRO.CloudApiKit.Domain.Auth
{
    public enum ApplicationTypes
    {
        JavaScript = 0,
        NativeConfidential = 1
    }
}
