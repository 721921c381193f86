/*
 * Two review package sources with explicit values 0 and 1.
 */
namespace TELTATRO.CloudApiKit.Models.Review
{
	public enum ReviewPackageSource
	{
		Flare = 0,
		Central = 1,
	}
}
