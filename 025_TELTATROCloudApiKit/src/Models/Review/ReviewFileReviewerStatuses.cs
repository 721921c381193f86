/*
 * Reviewer progress states numbered 0 to 2, used by the optional GetReviews filter.
 */
namespace TELTATRO.CloudApiKit.Models.Review
{
	public enum ReviewFileReviewerStatuses
	{
		Todo = 0,
		Submitted = 1,
		InProgress = 2
	}
}
