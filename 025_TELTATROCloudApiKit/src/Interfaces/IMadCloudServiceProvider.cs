/*
 * Exposes one IMadCloudProvider through a single read-only property.
 */
namespace TELTATRO.CloudApiKit.Interfaces
{
	public interface IMadCloudServiceProvider
	{
		IMadCloudProvider MadCloudProvider { get; }
	}
}
