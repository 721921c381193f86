/*
 * Two enums nested in an internal class, so they can be used only inside this assembly even though
 * they are declared public.
 */
namespace TELTATRO.CloudApiKit.Models.Build.Enums
{
    internal class BuildTypeEnums
    {
        public enum ProcessBuildType
        {
            Cancel,
            
            Rebuild,
                
            Build
        }

        public enum DeleteBuildType
        {
            All,
            
            Failed,
            
            Stopped
        }
    }
}
