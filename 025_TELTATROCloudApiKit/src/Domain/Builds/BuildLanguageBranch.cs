/*
 * Associates a build with a language and a branch name; Order holds an integer position for the
 * entry.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    public class BuildLanguageBranch : Entity
    {
        public int BuildId { get; set; }

        public virtual Build Build { get; set; }

        public string Language { get; set; }

        public string BranchName { get; set; }

        public int Order { get; set; }
    }
}
