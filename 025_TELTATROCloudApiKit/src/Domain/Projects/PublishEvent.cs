/*
 * Records that a build was published for a project, and the user who published it.
 */
using TELTATRO.CloudApiKit.Domain.Builds;

namespace TELTATRO.CloudApiKit.Domain.Projects
{
    public class PublishEvent : Entity
    {
        public Project Project { get; set; }
        public int BuildId { get; set; }
        public Build Build { get; set; }
        public Identity.User PublishedBy { get; set; }

    }
}
