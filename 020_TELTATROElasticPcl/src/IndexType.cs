/*
 * Index kinds with explicit values; Topics is zero, the default.
 */
namespace TELTATRO.ElasticPcl
{
	public enum IndexType
	{
		Topics = 0,
		Searches = 1,
		Users = 2
	}
}
