/*
 * Reads a subset of a source control project's JSON. The repository URL keys bind to RepoSshUrl
 * and RepoHttpUrl, whose names differ from the keys, so the attributes are what keep the binding.
 */
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Models.SourceControl
{
   public class SourceControlProjectModel
   {
      [JsonProperty(PropertyName = "id")]
      public int Id { get; set; }

      [JsonProperty(PropertyName = "description")]
      public string Description { get; set; }

      [JsonProperty(PropertyName = "name")]
      public string Name { get; set; }

      [JsonProperty(PropertyName = "ssh_url_to_repo")]
      public string RepoSshUrl { get; set; }

      [JsonProperty(PropertyName = "http_url_to_repo")]
      public string RepoHttpUrl { get; set; }
   }
}
