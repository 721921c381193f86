namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The editions the program comes in.
    /// </summary>
    public enum Brand
    {
        TorbeTra,
        FrameMaker,
        Json
    }

    /// <summary>
    /// The versions of the program, for what older ones lack.
    /// </summary>
    public enum BrandVersion
    {
        TorbeTra60,
        TorbeTra70
    }

    /// <summary>
    /// The edition and version of this program.
    /// </summary>
    public static class Branding
    {
        public static Brand Name { get; set; } = Brand.TorbeTra;

        public static BrandVersion Version { get; set; } = BrandVersion.TorbeTra70;

        public static bool MatchesVersion(BrandVersion version)
        {
            return Version == version;
        }
    }
}
