/*
 * Two reviewer states for a review package: Pending 0, Submitted 1.
 */
namespace TELTATRO.CloudApiKit.Models.Review
{
	public enum ReviewPackageReviewerStatuses
	{
		Pending = 0,
		Submitted = 1
	}
}
