namespace TELTATRO.ElasticPcl
{
	/// <summary>
	/// Implementations return an empty string rather than null for unknown properties.
	/// </summary>
	public interface IRow
	{
		// get a field from a row by property name
		// if property doesn't exist return empty string
		object Get(string property);
	}
}
