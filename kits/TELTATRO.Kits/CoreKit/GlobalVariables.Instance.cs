namespace TELTATRO.CoreKit
{
    public static partial class GlobalVariables
    {
        /// <summary>
        /// Whether the program runs as the central (hosted) instance, which signs in to services
        /// with the platform's client credentials rather than the user's.
        /// </summary>
        public static bool IsTorbeTraCentralInstance { get; set; }
    }
}
