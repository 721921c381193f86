using System.Collections.Generic;

namespace TELTATRO.XmlConditionsKit
{
    /// <summary>
    /// A file-tag expression ("include[Status.Approved], exclude[Status.Draft]"), written and
    /// read as a condition expression, applied to the file tags of a project file.
    /// </summary>
    public class FileTagApplier : ConditionApplyer
    {
        public FileTagApplier(string expression) : base(expression)
        {
        }

        /// <summary>
        /// Whether a file with these file tags is left out; an untagged file stays.
        /// </summary>
        public bool Exclude(IEnumerable<string> fileTags)
        {
            return Exclude(fileTags, false);
        }
    }
}
