using TELTATRO.ElasticPcl;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Web.ContentServices
{
    /// <summary>
    /// Class representing an Targets.
    /// </summary>
    [Table("Targets")]
    public class Target : IRow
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
        /// Gets or sets value representing the Target Name.
        /// </summary>
        /// <value>
        /// The target name.
        /// </value>
        public string TargetName { get; set; }

        /// <summary>
        /// Gets or sets value representing the Project.
        /// </summary>
        /// <value>
        /// The project.
        /// </value>
        public string Project { get; set; }

        /// <summary>
        /// Return a value from the row based on the column name.
        /// </summary>
        /// <param name="property">The name of the column in question</param>
        /// <returns>The value of the given property for the current row</returns>
        public object Get(string property)
        {
            // Same lookup contract as Index.Get: exact, case-sensitive field names, and an empty
            // string for anything else.
            switch (property)
            {
                case "Guid":
                    return Guid;
                case "TargetName":
                    return TargetName;
                case "Project":
                    return Project;
                default:
                    // An empty string instead of an exception keeps a table rendering even when a
                    // column names a field this row lacks.
                    return string.Empty;
            }
        }
    }
}
