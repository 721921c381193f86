namespace TELTATRO.ElasticPcl
{
	/// <summary>
	/// The wrapper for the current Elasticsearch server; it offers the same operations as the
	/// legacy one, which Content Services injects separately for the older cluster.
	/// </summary>
	public interface IElasticClientWrapperPcl : ILegacyElasticClientWrapperPcl
	{
	}
}
