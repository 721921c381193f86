/*
 * An asset owned by one build, referenced through BuildId and Build.
 */
namespace TELTATRO.CloudApiKit.Domain.Builds
{
    public class BuildAsset : Asset
    {
        public int BuildId { get; set; }

        public Build Build { get; set; }
    }
}
