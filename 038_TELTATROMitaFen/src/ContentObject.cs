/*
 * Newtonsoft.Json model for the navigation tree sent with an upload: a root holding document-level
 * properties plus a list of top-level content objects. Each content object may nest further
 * objects through Children.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TELTATRO.MitaFen
{
    /// <summary>
    /// Top of the navigation JSON. DocumentProperties describes the whole upload, and
    /// ContentObjects holds the section tree.
    /// </summary>
    public class ContentObjectRoot
    {
        [JsonProperty("document_properties")]
        public ContentObject DocumentProperties { get; set; }

        [JsonProperty("content_objects")]
        public List<ContentObject> ContentObjects { get; set; }
    }

    public class ContentObject
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// Type and ResourceType are nullable so that a serializer set to ignore nulls leaves them
        /// out when unset.
        /// </summary>
        [JsonProperty("type")]
        public ContentType? Type { get; set; }

        [JsonProperty("resourceType")]
        public ResourceType? ResourceType { get; set; }

        [JsonProperty("languages")]
        public string Languages { get; set; }

        [JsonProperty("filePath")]
        public string FilePath { get; set; }

        [JsonProperty("indexFile")]
        public string IndexFile { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Children is null for leaves; nodes hold their sub-entries here to any depth.
        /// </summary>
        [JsonProperty("children")]
        public List<ContentObject> Children { get; set; }
    }
}
