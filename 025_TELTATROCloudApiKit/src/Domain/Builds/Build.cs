using System;
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Identity;
using TELTATRO.CloudApiKit.Domain.Projects;

namespace TELTATRO.CloudApiKit.Domain.Builds
{
    /// <summary>
    /// One build run of a project output target, its VM, assets and notifications.
    /// </summary>
    public class Build : Entity
    {
        public string PublishKey { get; set; }

        /// <summary>
        /// Representation of the project.
        /// </summary>
        public int ProjectId { get; set; }

        public Project Project { get; set; }

        /// <summary>
        /// Gets or sets the output target of the build.
        /// </summary>
        public OutputTarget OutputTarget { get; set; }

        /// <summary>
        /// Gets or sets the default build flag.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Gets or sets when the build was set as default.
        /// </summary>
        public DateTime? SetAsDefaultOn { get; set; }

        /// <summary>
        /// Created when a Build is authorized to run. This will get updated after it completes if it will use the FTP Mirror which could timeout after a minute hours+
        /// The Build Vm is then Released back to the queue
        /// </summary>
        public int? BuildVmId { get; set; }

        /// <summary>
        /// Null once the VM is released back to the queue, or before one is assigned.
        /// </summary>
        public BuildVm BuildVm { get; set; }

        /// <summary>
        /// This gets set to 0 when its first created
        /// And then gets updated after its completed and we can count the Bytes
        /// </summary>
        public long AzureStorageSize { get; set; }

        public string CreatedByUserId { get; set; }

        public User CreatedByUser { get; set; }

        /// <summary>
        /// Gets or sets a list of published builds .
        /// </summary>
        public ICollection<BuildAsset> Assets { get; set; }

        /// <summary>
        /// Log style notices from the build process; progress notices are kept apart below.
        /// </summary>
        public ICollection<BuildNotification> Notifications { get; set; }

        public ICollection<BuildProgressNotification> BuildProgressNotifications { get; set; }
    }
}
