using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit.Extensions
{
    public static class StringPathExtensions
    {
        /// <summary>
        /// A path as given in a project setting: absolute, from the project folder ("/Project/
        /// Targets/x.fltar", taken against the folder's project), or relative to the folder.
        /// </summary>
        public static Url ToAbsolute(this string path, IUrl folder)
        {
            var projectFolder = folder.ToFolder().AddFolder("../..");
            if (path.StartsWith("/"))
                return new Url(path).ToResolved(projectFolder, folder);
            return new Url(path).ToResolved(projectFolder, folder.AddFile("x"));
        }
    }
}
