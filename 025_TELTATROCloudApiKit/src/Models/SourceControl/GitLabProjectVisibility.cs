/*
 * Project visibility levels spaced by ten: Private 0, Internal 10, Public 20.
 */
namespace TELTATRO.CloudApiKit.Models.SourceControl
{
	public enum GitLabProjectVisibility
	{
		Private = 0,
		Internal = 10,
		Public =20,
	}
}
