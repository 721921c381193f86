/*
 * Two pane destinations, Inbox and Sent, with explicit values 0 and 1.
 */
namespace TELTATRO.CloudApiKit.Models.Review
{
	public enum CloudPaneDestination
	{
		Inbox = 0,
		Sent = 1
	}
}
