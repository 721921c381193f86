/*
 * Access levels in steps of ten, from None at 0 to Owner at 50.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public enum GitLabAccessLevel
    {
        None = 0,
        Guest = 10,
        Reporter = 20,
        Developer = 30,
        Master = 40,
        Owner = 50
    }
}
