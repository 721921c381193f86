/*
 * Author filter for GetReviews: All is 0, Mine is 1.
 */
namespace TELTATRO.CloudApiKit.Models.Review
{
	public enum CloudReviewAuthor
	{
		All = 0,
		Mine = 1
	}
}
