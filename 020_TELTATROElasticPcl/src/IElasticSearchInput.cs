namespace TELTATRO.ElasticPcl
{
	/// <summary>
	/// Input holds the raw client text, which is tokenized later.
	/// </summary>
	public interface IElasticSearchInput
	{
		// input field raw passed by the client
		// we tokenize the input after
		string Input
		{
			get;
			set;
		}
	}
}
