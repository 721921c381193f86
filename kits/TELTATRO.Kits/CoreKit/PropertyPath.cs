using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The name of a property in a property holder, e.g. "attribute_DefaultKnowledgeBase";
    /// paths compare by text.
    /// </summary>
    public partial class PropertyPath : IEquatable<PropertyPath>
    {
        public PropertyPath(string path)
        {
            Path = path;
        }

        public string Path { get; protected set; }

        public bool Equals(PropertyPath other)
        {
            return other != null && string.Equals(Path, other.Path, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PropertyPath);
        }

        public override int GetHashCode()
        {
            return Path?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return Path;
        }
    }
}
