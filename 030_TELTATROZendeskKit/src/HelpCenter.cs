/*
 * Defines the data contracts for help-center categories, labels, locales, permission groups and
 * sections, plus the PageListBase that the list envelopes derive from. Each list envelope inherits
 * the paging fields and keeps its items in the inherited Data property. The serializer ignores
 * Data, and the subclass re-exposes it under its response key, so paging code can read Data
 * whatever the resource. Typed values such as CultureInfo and DateTime sit in ignored properties,
 * and string twins carry them through JSON.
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
    public class CategoriesEnvelope : PageListBase<Category>
    {
        /// <summary>
        /// Both accessors go to Data, so a deserialized categories array lands in the base list.
        /// </summary>
        [DataMember(Name = "categories")]
        public List<Category> Categories
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class CategoryEnvelope
    {
        /// <summary>
        /// Required, so reading a body that lacks the category key fails.
        /// </summary>
        [DataMember(Name = "category", IsRequired = true)]
        public Category Category { get; set; }
    }

    [DataContract]
    public class Category
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        /// <summary>
        /// Required on read. A null Name also makes serialization throw, since EmitDefaultValue =
        /// false cannot be honoured for a required member.
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string LocaleLiteral
        {
            // Lowercases the culture name, so a Locale of de-DE is written as de-de.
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

        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string Url { get; set; }

        [DataMember(Name = "html_url", EmitDefaultValue = false)]
        public string HtmlUrl { get; set; }

        [DataMember(Name = "outdated", EmitDefaultValue = false)]
        public bool? Outdated { get; set; }

        [DataMember(Name = "position", EmitDefaultValue = false)]
        public int? Position { get; set; }
    }

    [DataContract]
    public class LabelEnvelope
    {
        /// <summary>
        /// Unlike CategoryEnvelope, this is not required, so a body without a label key leaves
        /// Label null.
        /// </summary>
        [DataMember(Name = "label", EmitDefaultValue = false)]
        public Label Label { get; set; }
    }

    [DataContract]
    public class LabelsEnvelope : PageListBase<Label>
    {
        [DataMember(Name = "labels", EmitDefaultValue = false)]
        public List<Label> Labels
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class LabelsUpdateEnvelope
    {
        /// <summary>
        /// A required list of plain strings rather than Label objects, so a request carries label
        /// names only and a null list cannot be serialized.
        /// </summary>
        [DataMember(Name = "labels", EmitDefaultValue = false, IsRequired = true)]
        public List<string> Labels { get; set; }
    }

    [DataContract]
    public class Label
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string Url { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "created_at", EmitDefaultValue = false)]
        public string CreatedAtLiteral
        {
            // Timestamps travel as ISO 8601 text. A null CreatedAt gives null, which is then
            // omitted from output.
            get => CreatedAt?.ToIso8601();
            set => CreatedAt = value.FromIso8601();
        }

        [IgnoreDataMember]
        public DateTime? CreatedAt { get; set; }

        [DataMember(Name = "updated_at", EmitDefaultValue = false)]
        public string UpdatedAtLiteral
        {
            get => UpdatedAt?.ToIso8601();
            set => UpdatedAt = value.FromIso8601();
        }

        [IgnoreDataMember]
        public DateTime? UpdatedAt { get; set; }
    }

    [DataContract]
    public class LocalesEnvelope : PageListBase<Locale>
    {
        [DataMember(Name = "locales", EmitDefaultValue = false)]
        public List<Locale> Locales
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class LocaleEnvelope
    {
        /// <summary>
        /// Not required, so a missing locale key leaves Locale null rather than failing.
        /// </summary>
        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public Locale Locale { get; set; }
    }
    
    [DataContract]
    public class Locale
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string Url { get; set; }

        /// <summary>
        /// Uses CultureInfo.ToString, which returns the Name unchanged, so en-US stays en-US
        /// instead of being lowercased as in the other classes. LocaleObj must be set before this
        /// is read, because ToString is called without a null check.
        /// </summary>
        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string LocaleLiteral
        {
            get => LocaleObj.ToString();
            set => LocaleObj = CultureInfoCache.Shared.GetCultureInfo(value);
        }

        [IgnoreDataMember]
        public CultureInfo LocaleObj { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "native_name", EmitDefaultValue = false)]
        public string NativeName { get; set; }

        [DataMember(Name = "presentation_name", EmitDefaultValue = false)]
        public string PresentationName { get; set; }

        /// <summary>
        /// Has no EmitDefaultValue setting, so false is written out explicitly instead of being
        /// omitted.
        /// </summary>
        [DataMember(Name = "rtl")]
        public bool Rtl { get; set; }
    }
    
    [DataContract]
    public class HelpCenterLocales
    {
        /// <summary>
        /// Locale codes stay plain strings here and are not turned into CultureInfo.
        /// </summary>
        [DataMember(Name = "locales", EmitDefaultValue = false)]
        public List<string> Locales { get; set; }

        [DataMember(Name = "default_locale", EmitDefaultValue = false)]
        public string DefaultLocale { get; set; }
    }

    /// <summary>
    /// Holds the paging metadata shared by the list envelopes. next_page and previous_page are kept
    /// as the strings received.
    /// </summary>
    [DataContract]
    public class PageListBase<T>
    {
        [DataMember(Name = "page", EmitDefaultValue = false)]
        public int? Page { get; set; }

        [DataMember(Name = "previous_page", EmitDefaultValue = false)]
        public string PreviousPage { get; set; }

        [DataMember(Name = "next_page", EmitDefaultValue = false)]
        public string NextPage { get; set; }

        [DataMember(Name = "per_page", EmitDefaultValue = false)]
        public int? PerPage { get; set; }

        [DataMember(Name = "page_count", EmitDefaultValue = false)]
        public int? PageCount { get; set; }

        [DataMember(Name = "count", EmitDefaultValue = false)]
        public int? Count { get; set; }

        [DataMember(Name = "sort_by", EmitDefaultValue = false)]
        public string SortBy { get; set; }

        [DataMember(Name = "sort_order", EmitDefaultValue = false)]
        public string SortOrder { get; set; }

        /// <summary>
        /// Excluded from serialization. Each subclass maps its own JSON key onto this list; for
        /// example, ArticlesEnvelope uses articles and ArticlesSearchEnvelope uses results for the
        /// same Data.
        /// </summary>
        [IgnoreDataMember]
        public List<T> Data { get; set; }
    }

    /// <summary>
    /// Carries both a single permission_group and a permission_groups list, so one type can decode
    /// either kind of response. Only the list goes through Data.
    /// </summary>
    [DataContract]
    public class PermssionGroupsEnvelope : PageListBase<PermissionGroup>
    {
        [DataMember(Name = "permission_group")]
        public PermissionGroup PermissionGroup { get; set; }

        [DataMember(Name = "permission_groups")]
        public List<PermissionGroup> PermissionGroups
        {
            get => Data;
            set => Data = value;
        }
    }

    [DataContract]
    public class PermissionGroup
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "edit", EmitDefaultValue = false)]
        public List<UInt64> Edit { get; set; }

        [DataMember(Name = "publish", EmitDefaultValue = false)]
        public List<UInt64> Publish { get; set; }

        /// <summary>
        /// Written even when false, because EmitDefaultValue keeps its default here.
        /// </summary>
        [DataMember(Name = "built_in")]
        public bool BuiltIn { get; set; }
    }

    [DataContract]
    public class SectionsEnvelope : PageListBase<Section>
    {
        [DataMember(Name = "sections", EmitDefaultValue = false)]
        public List<Section> Sections
        {
            get => Data;
            set => Data = value;
        }

        /// <summary>
        /// Like the permission group envelope, this also accepts a single section next to the list,
        /// without touching Data.
        /// </summary>
        [DataMember(Name = "section", EmitDefaultValue = false)]
        public Section Section { get; set; }
    }

    [DataContract]
    public class Section
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public UInt64? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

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

        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string Url { get; set; }

        [DataMember(Name = "html_url", EmitDefaultValue = false)]
        public string HtmlUrl { get; set; }

        [DataMember(Name = "category_id", EmitDefaultValue = false)]
        public UInt64? CategoryId { get; set; }

        [DataMember(Name = "outdated", EmitDefaultValue = false)]
        public bool? Outdated { get; set; }

        /// <summary>
        /// Null when the key is absent on read, and left out of output while null.
        /// </summary>
        [DataMember(Name = "parent_section_id", EmitDefaultValue = false)]
        public UInt64? ParentSectionId { get; set; }

        [DataMember(Name = "position", EmitDefaultValue = false)]
        public int? Position { get; set; }

        [DataMember(Name = "manageable_by", EmitDefaultValue = false)]
        public string ManageableBy { get; set; }

        /// <summary>
        /// Unlike Article's user_segment_id, a null here is omitted rather than written as an
        /// explicit null.
        /// </summary>
        [DataMember(Name = "user_segment_id", EmitDefaultValue = false)]
        public UInt64? UserSegmentId { get; set; }
    }
}
