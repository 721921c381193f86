/*
 * Document kinds with explicit values; None is zero, the default.
 */
namespace TELTATRO.ElasticPcl
{
	public enum DocumentType
	{
		None = 0,
		Topic = 1,
		MicroContent = 2,
		PersonalSearch = 3,
		GlobalSearch = 4
	}
}
