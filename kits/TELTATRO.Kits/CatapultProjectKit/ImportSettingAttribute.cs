using System;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// Marks an import file's property that the file keeps as an attribute of its root.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ImportSettingAttribute : Attribute
    {
    }
}
