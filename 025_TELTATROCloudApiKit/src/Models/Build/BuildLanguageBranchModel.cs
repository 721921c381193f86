/*
 * Links a build to a language and a branch name, with BuildId as the key of the Build it belongs
 * to and an Order value.
 */
namespace TELTATRO.CloudApiKit.Models.Build
{
    public class BuildLanguageBranchModel
    {
        public int Id { get; set; }

        public int BuildId { get; set; }

        public virtual BuildModel Build { get; set; }

        public string Language { get; set; }

        public string BranchName { get; set; }

        public int Order { get; set; }
    }
}
