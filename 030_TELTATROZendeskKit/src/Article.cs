/*
 * Maps help-center article JSON to and from .NET objects through data-contract serialization. Two
 * paged envelopes reuse PageListBase: each stores its list in the inherited Data property but
 * exposes it under the key its response uses. ArticleEnvelope wraps a single article. Locale
 * fields travel as strings and become CultureInfo values on read. Members marked EmitDefaultValue
 * = false are left out of output when they are null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.ZendeskKit
{
    [DataContract]
    public class ArticlesEnvelope : PageListBase<Article>
    {
        [DataMember(Name = "articles")]
        public List<Article> Articles
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class ArticlesSearchEnvelope : PageListBase<Article>
    {
        [DataMember(Name = "results")]
        public List<Article> Articles
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class ArticleEnvelope
    {
        /// <summary>
        /// IsRequired makes deserialization fail when the response has no article key.
        /// </summary>
        [DataMember(Name = "article", IsRequired = true)]
        public Article Article { get; set; }
    }

    [DataContract]
    public class Article : IArticle
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string Url { get; set; }

        [DataMember(Name = "html_url", EmitDefaultValue = false)]
        public string HtmlUrl { get; set; }

        [DataMember(Name = "title", EmitDefaultValue = false)]
        public string Title { get; set; }

        [DataMember(Name = "body", EmitDefaultValue = false)]
        public string Body { get; set; }

        /// <summary>
        /// Written as the lowercased culture name, so a Locale named en-US goes out as en-us. A
        /// null Locale yields null, which is then omitted. Reading goes through CultureInfoCache
        /// rather than constructing a CultureInfo directly.
        /// </summary>
        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string LocaleLiteral
        {
            get => Locale?.Name?.ToLower();
            set => Locale = CultureInfoCache.Shared.GetCultureInfo(value);
        }

        [IgnoreDataMember]
        public CultureInfo Locale { get; set; }

        [DataMember(Name = "source_locale", EmitDefaultValue = false)]
        public string SourceLocaleLiteral
        {
            get => SourceLocale?.Name?.ToLower();
            set => SourceLocale = CultureInfoCache.Shared.GetCultureInfo(value);
        }

        [IgnoreDataMember]
        public CultureInfo SourceLocale { get; set; }

        [DataMember(Name = "author_id", EmitDefaultValue = false)]
        public UInt64? AuthorId { get; set; }

        [DataMember(Name = "comments_disabled", EmitDefaultValue = false)]
        public bool? CommentsDisabled { get; set; }

        [DataMember(Name = "outdated_locales", EmitDefaultValue = false)]
        public List<string> OutdatedLocalesLiterals
        {
            // Returns an empty list when OutdatedLocales is null, so an empty array is written
            // instead of the key being omitted. Names keep their case here, unlike LocaleLiteral.
            get
            {
                if (OutdatedLocales == null)
                    return new List<string>();

                return new List<string>(OutdatedLocales.Select(item => item.Name));
            }
            // Each incoming string is passed straight to new CultureInfo, not through the cache,
            // so every name must be a culture .NET recognizes or reading the article fails.
            set { OutdatedLocales = new List<CultureInfo>(value.Select(item => new CultureInfo(item))); }
        }

        [IgnoreDataMember]
        public List<CultureInfo> OutdatedLocales { get; set; }

        [DataMember(Name = "outdated", EmitDefaultValue = false)]
        public bool? Outdated { get; set; }

        [DataMember(Name = "draft", EmitDefaultValue = false)]
        public bool? Draft { get; set; }

        [DataMember(Name = "promoted", EmitDefaultValue = false)]
        public bool? Promoted { get; set; }

        [DataMember(Name = "position", EmitDefaultValue = false)]
        public int? Position { get; set; }

        [DataMember(Name = "vote_sum", EmitDefaultValue = false)]
        public int? VoteSum { get; set; }

        [DataMember(Name = "vote_count", EmitDefaultValue = false)]
        public int? VoteCount { get; set; }

        [DataMember(Name = "section_id", EmitDefaultValue = false)]
        public UInt64? SectionId { get; set; }

        /// <summary>
        /// EmitDefaultValue = true, here and on PermissionGroupId, means a null value is written
        /// out as an explicit null instead of the key being dropped.
        /// </summary>
        [DataMember(Name = "user_segment_id", EmitDefaultValue = true)]
        public UInt64? UserSegmentId { get; set; }

        [DataMember(Name = "permission_group_id", EmitDefaultValue = true)]
        public UInt64? PermissionGroupId { get; set; }
    }
}
