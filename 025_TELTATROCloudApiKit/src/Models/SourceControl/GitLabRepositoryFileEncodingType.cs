/*
 * Repository file encoding; StringEnumConverter makes Json.NET serialize it by name, text or
 * base64.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TELTATRO.CloudApiKit.Models.SourceControl
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum GitLabRepositoryFileEncodingType
	{
		text = 0,
		base64 = 1
	}
}
