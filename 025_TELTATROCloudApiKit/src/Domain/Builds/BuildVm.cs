using System;
using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Domain.Builds
{
    /// <summary>
    /// A build machine; UpdatedOn records its last state change.
    /// </summary>
    public class BuildVm
    {
        public string VmInstanceName { get; set; }

        /// <summary>
        /// Gets or sets the last updated time.
        /// </summary>
        public DateTime UpdatedOn { get; set; }

        public ICollection<Build> Builds { get; set; }
    }
}
