using System.Collections.Generic;
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Domain.Projects
{
    /// <summary>
    /// Join between a project and a team.
    /// </summary>
    public class ProjectTeam
    {
        public int ProjectId { get; set; }
        public Project Project { get; set; }
        public int TeamId { get; set; }
        public Team Team { get; set; }

        /// <summary>
        /// Returns all users of the mapped project. This doesn't need EF mapping.
        /// </summary>
        [JsonIgnore]
        public ICollection<ProjectUser> ProjectUsers
        {
            // Throws NullReferenceException when Project is not loaded. JsonIgnore leaves it out
            // of serialized output, so the project's users are not written again for every team.
            get { return Project.ProjectUsers; }
        }
    }
}
