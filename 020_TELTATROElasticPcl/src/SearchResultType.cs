/*
 * Search result sources with explicit values; Content is zero, the default.
 */
namespace TELTATRO.ElasticPcl
{
	public enum SearchResultType
	{
		Content = 0,
		PersonalHistory = 1,
		GlobalHistory = 2
	}
}
