using TELTATRO.ElasticPcl;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Web.ContentServices
{
    /// <summary>
    /// Class representing an Content Services Index.
    /// </summary>
    [Table("Index")]
    public class Index : IRow
    {
        /// <summary>
        /// Gets or sets value representing the Guid.
        /// </summary>
        /// <value>
        /// The guid.
        /// </value>
        [Key]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [main index].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [main index]; otherwise, <c>false</c>.
        /// </value>
        public bool MainIndex { get; set; }

        /// <summary>
        /// Gets or sets value representing the Target Name.
        /// </summary>
        /// <value>
        /// The target name.
        /// </value>
        [Display(Name = "Target Name")]
        public string TargetName { get; set; }

        /// <summary>
        /// Gets or sets value representing the Project.
        /// </summary>
        /// <value>
        /// The project.
        /// </value>
        public string Project { get; set; }

        /// <summary>
        /// Gets or sets value representing the LanguageCode.
        /// </summary>
        /// <value>
        /// The language code.
        /// </value>
        [Display(Name = "Language")]
        public string LanguageCode
        {
            get
            {
                // Assumes the key is a 36-character GUID, one separator character, then the
                // language code, so "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx_en" gives "en". A null
                // key gives null, and a key shorter than 37 characters throws
                // ArgumentOutOfRangeException.
                return Guid?.Substring(37);
            }
        }

        /// <summary>
        /// Gets or sets value representing the date this row was created.
        /// </summary>
        /// <value>
        /// The date created.
        /// </value>
        [Display(Name = "Date Created")]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets value representing the date this row was last modified.
        /// </summary>
        /// <value>
        /// The date modified.
        /// </value>
        [Display(Name = "Date Modified")]
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Gets a value indicating whether this Index is linked to Elasticsearch already.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [elasticsearch linked]; otherwise, <c>false</c>.
        /// </value>
        [Display(Name = "Elasticsearch Linked")]
        public bool ElasticsearchLinked { get; set; }

        /// <summary>
        /// Gets a value indicating whether this Index is linked to a Target.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [target linked]; otherwise, <c>false</c>.
        /// </value>
        [Display(Name = "Target Linked")]
        public bool TargetLinked { get; set; }

        /// <summary>
        /// Return a value from the row based on the column name.
        /// </summary>
        /// <param name="property">The name of the column in question</param>
        /// <returns>The value of the given property for the current row</returns>
        public object Get(string property)
        {
            // Names must match Column.Field exactly and case-sensitively; MainIndex and the linked
            // flags are not reachable here.
            switch (property)
            {
                case "Guid":
                    return Guid;
                case "TargetName":
                    return TargetName;
                case "Project":
                    return Project;
                case "LanguageCode":
                    return LanguageCode;
                case "DateCreated":
                    return DateCreated;
                case "DateModified":
                    return DateModified;
                default:
                    // Unknown column names give an empty string instead of throwing, so a
                    // misspelled field shows blank cells.
                    return string.Empty;
            }
        }
    }
}
