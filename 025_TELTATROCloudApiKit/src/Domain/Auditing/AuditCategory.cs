namespace TELTATRO.CloudApiKit.Domain.Auditing
{
    using System.Collections.Generic;

    using Licenses;
    using Subscriptions;

    /// <summary>
    /// Audit categories form a tree through ParentCategoryId; null marks a root. Order is a byte,
    /// so at most 256 distinct positions.
    /// </summary>
    public class AuditCategory : Entity
    {
        /// <summary>
        /// Gets or sets the unique name of this category
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the title of category that is visible to the UI
        /// </summary>
        public string Title { get; set; }

        public int? ParentCategoryId { get; set; }

        /// <summary>
        /// Gets or sets the parent category
        /// </summary>
        public AuditCategory ParentCategory { get; set; }

        /// <summary>
        /// This is a match to a built-in enum LicenseGroupType
        /// </summary>
        public LicenseGroupType LicenseGroupType { get; set; }
		    
		/// <summary>
        /// Gets or sets the display order
        /// </summary>
        public byte Order { get; set; }

        /// <summary>
        /// Gets or sets if this should be shown in the UI
        /// </summary>
        public bool Visible { get; set; }

        public ICollection<Subscription> Subscriptions { get; set; }
    }
}
