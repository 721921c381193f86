/*
 * Review package states Open and Closed, numbered 0 and 1.
 */
namespace TELTATRO.CloudApiKit.Models.Review
{
	public enum ReviewPackageStatuses
	{
		Open = 0,
		Closed = 1
	}
}
