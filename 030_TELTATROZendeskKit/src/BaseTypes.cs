/*
 * Carries translations of help-center items for data-contract JSON. Paged and single envelopes
 * wrap Translation, which stores its source type and locale as typed values and exposes them to
 * the serializer through string properties. TranslationLite is a small immutable record outside
 * the contract.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.ZendeskKit
{
    [DataContract]
    public class TranslationsEnvelope : PageListBase<Translation>
    {
        [DataMember(Name = "translations", EmitDefaultValue = false)]
        public List<Translation> Translations
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class TranslationEnvelope
    {
        [DataMember(Name = "translation", EmitDefaultValue = false)]
        public Translation Translation { get; set; }
    }

    [DataContract]
    public class Translation : IArticle
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string Url { get; set; }

        [DataMember(Name = "html_url", EmitDefaultValue = false)]
        public string HtmlUrl { get; set; }

        [DataMember(Name = "source_id", EmitDefaultValue = false)]
        public UInt64? SourceId { get; set; }

        /// <summary>
        /// Only this string form is serialized. Reads convert it with GetEnum and writes use
        /// GetLiteral, so the SourceType enum itself never appears in the payload.
        /// </summary>
        [DataMember(Name = "source_type", EmitDefaultValue = false)]
        public string SourceTypeLiteral
        {
            get => SourceType.GetLiteral();
            set => SourceType = value.GetEnum<SourceType>();
        }

        [IgnoreDataMember]
        public SourceType SourceType { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string LocaleLiteral
        {
            // Uses the same lowercased culture name as Article, so fr-FR is sent as fr-fr.
            get => Locale?.Name?.ToLower();
            set => Locale = CultureInfoCache.Shared.GetCultureInfo(value);
        }

        [IgnoreDataMember]
        public CultureInfo Locale { get; set; }

        /// <summary>
        /// Required on read. A null Title also makes serialization throw, because a default cannot
        /// be omitted for a required member.
        /// </summary>
        [DataMember(Name = "title", EmitDefaultValue = false, IsRequired = true)]
        public string Title { get; set; }

        [DataMember(Name = "body", EmitDefaultValue = false)]
        public string Body { get; set; }

        [DataMember(Name = "outdated", EmitDefaultValue = false)]
        public bool? Outdated { get; set; }

        [DataMember(Name = "draft", EmitDefaultValue = false)]
        public bool? Draft { get; set; }

        [DataMember(Name = "updated_by_id", EmitDefaultValue = false)]
        public long? UpdatedById { get; set; }

        [DataMember(Name = "created_by_id", EmitDefaultValue = false)]
        public long? CreatedById { get; set; }
    }

    public class TranslationLite
    {
        /// <summary>
        /// Values are set once here and the properties have no setters, so an instance cannot
        /// change afterwards. The class has no DataContract attributes.
        /// </summary>
        public TranslationLite(UInt64 id, string locale,string title)
        {
            Id = id;
            Locale = locale;
            Title = title;
        }

        public UInt64 Id { get; }
        public string Locale { get; }
        public string Title { get; }
    }
}
