using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Models.SourceControl
{
    /// <summary>
    /// A commit as the source-control service returns it (snake_case JSON names).
    /// </summary>
    public class CommitModel
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "short_id")]
        public string ShortId { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "author_name")]
        public string AuthorName { get; set; }

        [JsonProperty(PropertyName = "created_at")]
        public DateTime? CreatedAt { get; set; }
    }

    /// <summary>
    /// A commit with its parents.
    /// </summary>
    public class CommitDetailsModel : CommitModel
    {
        [JsonProperty(PropertyName = "parent_ids")]
        public List<string> ParentIds { get; set; }
    }

    /// <summary>
    /// A branch and its newest commit.
    /// </summary>
    public class BranchModel
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "protected")]
        public bool Protected { get; set; }

        [JsonProperty(PropertyName = "commit")]
        public CommitModel Commit { get; set; }
    }

    /// <summary>
    /// A file of a repository at a ref, its content in the given encoding.
    /// </summary>
    public class GitLabRepositoryFileModel
    {
        [JsonProperty(PropertyName = "file_name")]
        public string FileName { get; set; }

        [JsonProperty(PropertyName = "file_path")]
        public string FilePath { get; set; }

        [JsonProperty(PropertyName = "size")]
        public long Size { get; set; }

        [JsonProperty(PropertyName = "encoding")]
        public GitLabRepositoryFileEncodingType Encoding { get; set; }

        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }

        [JsonProperty(PropertyName = "ref")]
        public string Ref { get; set; }

        [JsonProperty(PropertyName = "commit_id")]
        public string CommitId { get; set; }
    }
}
