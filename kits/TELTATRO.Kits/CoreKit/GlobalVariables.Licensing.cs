namespace TELTATRO.CoreKit
{
    public static partial class GlobalVariables
    {
        /// <summary>
        /// Whether the program runs as a trial: it has no activated licence here, so always.
        /// </summary>
        public static bool InTrial => true;
    }
}
