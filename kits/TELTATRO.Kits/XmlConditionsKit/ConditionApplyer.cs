using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsKit
{
    /// <summary>
    /// Applies a condition-tag expression such as "include[Default.Online], exclude[Default.Print]"
    /// to a document: an element whose conditions attribute ("conditions" in any namespace,
    /// tags separated by ',' or ';') names an excluded tag is removed, and so is one with tags of
    /// which none is included while an include list is given. Elements without tags stay.
    /// </summary>
    public class ConditionApplyer
    {
        private static readonly Regex Clause = new Regex(@"(include|exclude)\s*\[([^\]]*)\]", RegexOptions.IgnoreCase);

        private readonly HashSet<string> _include = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _exclude = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public ConditionApplyer(string expression, StringList conditionTags = null, object arg3 = null, object arg4 = null, object arg5 = null)
        {
            Expression = expression ?? string.Empty;
            ConditionTags = conditionTags;
            foreach (Match clause in Clause.Matches(Expression))
            {
                var set = clause.Groups[1].Value.Equals("include", StringComparison.OrdinalIgnoreCase) ? _include : _exclude;
                foreach (string tag in SplitTags(Regex.Replace(clause.Groups[2].Value, @"\s+(or|and)\s+", ",", RegexOptions.IgnoreCase)))
                    set.Add(tag);
            }
        }

        public string Expression { get; }

        /// <summary>
        /// The project's condition tags ("Set.Tag") the expression is read against.
        /// </summary>
        public StringList ConditionTags { get; }

        public ExecContext ExecContext { get; set; }

        public void ApplyConditions(XmlDocument doc)
        {
            if (doc?.DocumentElement == null || (_include.Count == 0 && _exclude.Count == 0))
                return;
            var excluded = doc.SelectNodes("//*").Cast<XmlElement>().Where(IsExcluded).ToList();
            foreach (var element in excluded)
            {
                // An element inside one already removed has no parent of its own to leave.
                if (element.ParentNode != null && element.OwnerDocument.DocumentElement != element)
                    element.ParentNode.RemoveChild(element);
            }
        }

        public bool IsExcluded(XmlElement element)
        {
            var attribute = element.Attributes.Cast<XmlAttribute>().FirstOrDefault(a => a.LocalName == "conditions");
            if (attribute == null)
                return false;
            var tags = SplitTags(attribute.Value).ToList();
            if (tags.Count == 0)
                return false;
            if (tags.Any(_exclude.Contains))
                return true;
            return _include.Count > 0 && !tags.Any(_include.Contains);
        }

        private static IEnumerable<string> SplitTags(string list)
        {
            return list.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim().Trim('"')).Where(t => t.Length > 0);
        }
    }
}
