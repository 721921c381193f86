namespace TELTATRO.XmlKit
{
    /// <summary>
    /// The written forms of a variable: the long name "Set.Name" and the text token
    /// "[%=Set.Name%]".
    /// </summary>
    public static class VariableFormatter
    {
        public static string FormatLongVariable(string setName, string name)
        {
            return string.IsNullOrEmpty(setName) ? name : setName + "." + name;
        }

        public static string FormatTextVariable(string longName)
        {
            return "[%=" + longName + "%]";
        }

        /// <summary>
        /// Splits "Set.Name" at its last dot (set names may hold folders, "Sub/Set.Name"); a
        /// name without a dot has no set.
        /// </summary>
        public static void SplitLongVariable(string longName, out string setName, out string name)
        {
            int dot = longName?.LastIndexOf('.') ?? -1;
            setName = dot < 0 ? null : longName.Substring(0, dot);
            name = dot < 0 ? longName : longName.Substring(dot + 1);
        }
    }
}
