/*
 * Project under a license, with a name, description, vanity container and domain, color, initials
 * and avatar. It also carries source-control settings and a ProjectInfo block of counters.
 * Collections hold its builds, output targets and groups, team and user links, publish events and
 * tasks.
 */
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Builds;
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Domain.SourceControl;
using TELTATRO.CloudApiKit.Domain.Tasks;

namespace TELTATRO.CloudApiKit.Domain.Projects
{
    public class Project : Entity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string VanityContainerName { get; set; }
        public string VanityDomain { get; set; }
        public virtual string Color { get; set; }
        public ScmProjectProperties SourceControl { get; set; }
        public Avatar Avatar { get; set; }
        /// <summary>
        /// LicenseId is non-nullable, so every project belongs to exactly one license.
        /// </summary>
        public int LicenseId { get; set; }
        public ProjectInfo ProjectInfo { get; set; }
        public License License { get; set; }
        public ProjectStatus Status { get; set; }
        public ICollection<Build> Builds { get; set; }
        public ICollection<OutputTarget> OutputTargets { get; set; } 
        public ICollection<OutputTargetGroup> OutputTargetGroups { get; set; } 
        public ICollection<ProjectTeam> ProjectTeams { get; set; }
        /// <summary>
        /// Users join through ProjectUser rows that carry a role. Teams join through ProjectTeam
        /// rows, whose ProjectUsers property reads back this same collection.
        /// </summary>
        public ICollection<ProjectUser> ProjectUsers { get; set; }
        public ICollection<PublishEvent> PublishEvents { get; set; }
        public ICollection<TaskObject> Tasks { get; set; }
        public string Initials { get; set; }
    } 
}
