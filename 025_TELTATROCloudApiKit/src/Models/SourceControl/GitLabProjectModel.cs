/*
 * Maps GitLab project and user JSON for Newtonsoft.Json. Each JsonProperty attribute binds a
 * snake_case JSON key to its property. Renaming a property therefore keeps the wire name, while
 * changing the key string stops that field from binding. GitLabProjectModel nests its owner as a
 * GitLabUserModel.
 */
using Newtonsoft.Json;

using System;

namespace TELTATRO.CloudApiKit.Models.SourceControl
{
   public class GitLabProjectModel
   {
      [JsonProperty(PropertyName = "id")]
      public int Id { get; set; }

      [JsonProperty(PropertyName = "description")]
      public string Description { get; set; }

      [JsonProperty(PropertyName = "default_branch")]
      public string DefaultBranch { get; set; }

      /// <summary>
      /// Value-type fields such as this bool keep their default, false here, when the key is absent
      /// from the JSON.
      /// </summary>
      [JsonProperty(PropertyName = "public")]
      public bool Public { get; set; }

      /// <summary>
      /// Typed as the GitLabProjectVisibility enum, so the JSON value must convert to it or
      /// deserialization fails.
      /// </summary>
      [JsonProperty(PropertyName = "visibility_level")]
      public GitLabProjectVisibility VisibilityLevel { get; set; }

      [JsonProperty(PropertyName = "ssh_url_to_repo")]
      public string SshUrlToRepo { get; set; }

      [JsonProperty(PropertyName = "http_url_to_repo")]
      public string HttpUrlToRepo { get; set; }

      [JsonProperty(PropertyName = "web_url")]
      public string WebUrl { get; set; }

      /// <summary>
      /// Stays null when the key is missing, while an empty JSON array gives an empty array.
      /// </summary>
      [JsonProperty(PropertyName = "tag_list")]
      public string[] TagList { get; set; }

      [JsonProperty(PropertyName = "owner")]
      public GitLabUserModel Owner { get; set; }

      [JsonProperty(PropertyName = "name")]
      public string Name { get; set; }

      [JsonProperty(PropertyName = "name_with_namespace")]
      public string NameWithNamespace { get; set; }

      [JsonProperty(PropertyName = "path")]
      public string Path { get; set; }

      [JsonProperty(PropertyName = "path_with_namespace")]
      public string PathWithNamespace { get; set; }

      [JsonProperty(PropertyName = "issues_enabled")]
      public bool IssuesEnabled { get; set; }

      [JsonProperty(PropertyName = "merge_requests_enabled")]
      public bool MergeRequestsEnabled { get; set; }

      [JsonProperty(PropertyName = "wiki_enabled")]
      public bool WikiEnabled { get; set; }

      [JsonProperty(PropertyName = "snippets_enabled")]
      public bool SnippetsEnabled { get; set; }

      /// <summary>
      /// DateTime, not nullable: a missing key leaves DateTime.MinValue, and a JSON null raises an
      /// error.
      /// </summary>
      [JsonProperty(PropertyName = "created_at")]
      public DateTime CreatedAt { get; set; }

      [JsonProperty(PropertyName = "last_activity_at")]
      public DateTime LastActivityAt { get; set; }

      /// <summary>
      /// A missing key leaves 0, and a JSON null for this int raises an error.
      /// </summary>
      [JsonProperty(PropertyName = "creator_id")]
      public int CreatorId { get; set; }

      [JsonProperty(PropertyName = "archived")]
      public bool Archived { get; set; }

      [JsonProperty(PropertyName = "avatar_url")]
      public string AvatarUrl { get; set; }
   }

   /// <summary>
   /// GitLab user as embedded in a project's owner field, mapped with the same attribute scheme.
   /// </summary>
   public class GitLabUserModel
   {
      [JsonProperty(PropertyName = "id")]
      public int Id { get; set; }

      [JsonProperty(PropertyName = "username")]
      public string Username { get; set; }

      /// <summary>
      /// Stays null when the JSON omits the key.
      /// </summary>
      [JsonProperty(PropertyName = "email")]
      public string Email { get; set; }

      [JsonProperty(PropertyName = "name")]
      public string Name { get; set; }

      [JsonProperty(PropertyName = "state")]
      public string State { get; set; }

      [JsonProperty(PropertyName = "bio")]
      public string Bio { get; set; }

      [JsonProperty(PropertyName = "is_admin")]
      public bool IsAdmin { get; set; }

      [JsonProperty(PropertyName = "can_create_group")]
      public bool CanCreateGroup { get; set; }
   }
}
