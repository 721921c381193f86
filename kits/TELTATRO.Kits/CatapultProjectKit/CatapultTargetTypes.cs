using System;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The output types of targets (a target file's Type attribute).
    /// </summary>
    public static class CatapultTargetTypes
    {
        public const string CleanXHTML = "CleanXHTML";

        public static bool IsCleanXHTML(string type)
        {
            return string.Equals(type, CleanXHTML, StringComparison.OrdinalIgnoreCase);
        }
    }
}
