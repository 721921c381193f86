/*
 * Repository item kinds; StringEnumConverter makes Json.NET serialize them by name, tree or blob.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Models.SourceControl
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum GitLabRepositoryItemType
	{
		tree = 0,
		blob = 1
	}
}
