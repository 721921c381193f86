using System;

namespace TELTATRO.CloudApiKit.Models.Analytics
{
    public class AnalyticsKeyBaseModel
    {
        public int Id { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// The license the analytics key is made for
        /// </summary>
        public int LicenseId { get; set; }

        /// <summary>
        /// Key handed out to outputs to identify this analytics key.
        /// </summary>
        public Guid OutputKey { get; set; }

        /// <summary>
        /// The name of the analytics key.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The description of the analytic key.
        /// </summary>
        public string Description { get; set; }
    }

    /// <summary>
    /// Payload to create a key under a license.
    /// </summary>
    public class CreateAnalyticsKeyModel
    {
        public int LicenseId { get; set; }

        public string Name { get; set; }
        
        public string Description { get; set; }
    }

    /// <summary>
    /// Payload to rename or redescribe an existing key.
    /// </summary>
    public class UpdateAnalyticsKeyModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
        
        public string Description { get; set; }
    }
}
