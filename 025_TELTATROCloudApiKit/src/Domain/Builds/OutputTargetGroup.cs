/*
 * A named group of output targets within one project; a target can be in several groups, because
 * OutputTarget also holds a collection of groups.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    using System.Collections.Generic;

    using TELTATRO.CloudApiKit.Domain.Projects;

    public class OutputTargetGroup : Entity
    {
        public string Name { get; set; }

        /// <summary>
        /// Representation of the parent project.
        /// </summary>
        public int ProjectId { get; set; }

        public Project Project { get; set; }

        public ICollection<OutputTarget> OutputTargets { get; set; }
    }
}
