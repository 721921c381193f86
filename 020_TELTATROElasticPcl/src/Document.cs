/*
 * Base Elasticsearch mapping shared by indexed documents: hash id, path, creation date, size,
 * attached file text, content and a delete flag, each under a snake-case field name.
 */
using System;
using Nest;

namespace TELTATRO.ElasticPcl
{
    public class Document
    {
        [Text(Name = "hash_id")]
        public string HashId { get; set; }

        [Text(Name = "path")]
        public string Path { get; set; }

        [Date(Name = "date_created")]
        public DateTime DateCreated { get; set; }

        [Number(Name = "file_size")]
        public long FileSize { get; set; }

        [PropertyName("file")]
        public Attachment Attachment { get; set; }

        [Text(Name = "content")]
        public string Content { get; set; }

        [Boolean(Name = "delete")]
        public bool Delete { get; set; }
    }
}
