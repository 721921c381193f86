/*
 * Review file states Open, Closed, Accepted, valued 0 to 2, taken by UpdateReviewStatus and
 * GetReviews.
 */
namespace TELTATRO.CloudApiKit.Models.Review
{
	public enum ReviewFileStatuses
	{
		Open = 0,
		Closed = 1,
		Accepted = 2
	}
}
