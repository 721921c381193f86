/*
 * An Entity subtype that declares no members of its own.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    public class BuildStatus : Entity
    {
    }
}
