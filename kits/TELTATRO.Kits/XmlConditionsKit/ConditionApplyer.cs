using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsKit
{
    /// <summary>
    /// Applies a condition-tag expression such as
    /// "include[Default.Online or (Default.Web and not Default.Beta)], exclude[Default.Print]"
    /// to a document: an element whose conditions attribute ("conditions" in any namespace,
    /// tags separated by ',' or ';') satisfies the exclude expression is removed, and so is one
    /// with tags that do not satisfy the include expression while one is given. Elements without
    /// tags stay. The web[...], tablet[...] and mobile[...] parts name what is shown by media
    /// query; they exclude nothing here.
    /// </summary>
    public partial class ConditionApplyer
    {
        private static readonly Regex Clause = new Regex(@"(include|exclude|web|tablet|mobile)\s*\[([^\]]*)\]", RegexOptions.IgnoreCase);

        /// <summary>
        /// Parses the expression; a mistake in it throws a LogEntryException that says where.
        /// </summary>
        public ConditionApplyer(string expression, StringList conditionTags = null, object arg3 = null, object arg4 = null, object arg5 = null)
        {
            Expression = expression ?? string.Empty;
            ConditionTags = conditionTags;
            var clauses = ParseClauses(Expression);
            clauses.TryGetValue("include", out ConditionExpression include);
            clauses.TryGetValue("exclude", out ConditionExpression exclude);
            clauses.TryGetValue("web", out ConditionExpression web);
            clauses.TryGetValue("tablet", out ConditionExpression tablet);
            clauses.TryGetValue("mobile", out ConditionExpression mobile);
            IncludeExpression = include;
            ExcludeExpression = exclude;
            WebExpression = web;
            TabletExpression = tablet;
            MobileExpression = mobile;
        }

        public string Expression { get; }

        /// <summary>
        /// The project's condition tags ("Set.Tag") the expression is read against.
        /// </summary>
        public StringList ConditionTags { get; }

        public ExecContext ExecContext { get; set; }

        public ConditionExpression IncludeExpression { get; }
        public ConditionExpression ExcludeExpression { get; }
        public ConditionExpression WebExpression { get; }
        public ConditionExpression TabletExpression { get; }
        public ConditionExpression MobileExpression { get; }

        /// <summary>
        /// The tags each part of the expression names; null when the part is missing.
        /// </summary>
        public List<string> IncludeExpressionList => IncludeExpression?.Tags;
        public List<string> ExcludeExpressionList => ExcludeExpression?.Tags;
        public List<string> WebExpressionList => WebExpression?.Tags;
        public List<string> TabletExpressionList => TabletExpression?.Tags;
        public List<string> MobileExpressionList => MobileExpression?.Tags;

        public void ApplyConditions(XmlDocument doc)
        {
            if (doc?.DocumentElement == null || (IncludeExpression == null && ExcludeExpression == null))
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
            return Exclude(SplitTags(attribute.Value).ToList(), false);
        }

        /// <summary>
        /// Whether content tagged with these tags is left out: it satisfies the exclude part, or
        /// an include part is given and it does not satisfy it. Untagged content stays unless
        /// excludeUntagged.
        /// </summary>
        public bool Exclude(IEnumerable<string> tags, bool excludeUntagged)
        {
            var set = new HashSet<string>(tags ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            if (set.Count == 0)
                return excludeUntagged;
            if (ExcludeExpression != null && ExcludeExpression.Root.Evaluate(set))
                return true;
            return IncludeExpression != null && !IncludeExpression.Root.Evaluate(set);
        }

        /// <summary>
        /// The inner text of each part of the expression, null for a missing part.
        /// </summary>
        public static void GetExpressions(string expression, out string include, out string exclude, out string web, out string tablet, out string mobile)
        {
            var parts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match clause in Clause.Matches(expression ?? string.Empty))
                parts[clause.Groups[1].Value] = clause.Groups[2].Value;
            parts.TryGetValue("include", out include);
            parts.TryGetValue("exclude", out exclude);
            parts.TryGetValue("web", out web);
            parts.TryGetValue("tablet", out tablet);
            parts.TryGetValue("mobile", out mobile);
        }

        /// <summary>
        /// False with the reason (a LogEntryException with the place) when the expression does
        /// not parse or names a tag that is not in conditionTags (when given).
        /// </summary>
        public static bool ValidateExpression(string expression, StringList conditionTags, out Exception e)
        {
            e = null;
            try
            {
                var clauses = ParseClauses(expression ?? string.Empty);
                if (conditionTags != null)
                {
                    foreach (var clause in clauses.Values)
                    {
                        var undefined = clause.TagTokens.FirstOrDefault(t => !conditionTags.Any(tag => tag.Equals(t.Text, StringComparison.OrdinalIgnoreCase)));
                        if (undefined != null)
                            throw Token.Error(string.Format(ConditionStrings.Get(5, "The condition tag '{0}' is not defined"), undefined.Text), undefined.Index, undefined.Length);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                e = ex;
                return false;
            }
        }

        private static Dictionary<string, ConditionExpression> ParseClauses(string expression)
        {
            var clauses = new Dictionary<string, ConditionExpression>(StringComparer.OrdinalIgnoreCase);
            int last = 0;
            foreach (Match clause in Clause.Matches(expression))
            {
                CheckBetween(expression, last, clause.Index);
                last = clause.Index + clause.Length;
                var body = clause.Groups[2];
                var parsed = new ConditionExpression(body.Value, body.Index);
                if (parsed.Root != null)
                    clauses[clause.Groups[1].Value] = parsed;
            }
            CheckBetween(expression, last, expression.Length);
            return clauses;
        }

        /// <summary>
        /// Between the parts only white space and commas may stand.
        /// </summary>
        private static void CheckBetween(string expression, int start, int end)
        {
            for (int i = start; i < end; i++)
            {
                if (!char.IsWhiteSpace(expression[i]) && expression[i] != ',')
                    throw Token.Error(ConditionStrings.Get(6, "Expected include[...], exclude[...], web[...], tablet[...] or mobile[...]"), i, end - i);
            }
        }

        private static IEnumerable<string> SplitTags(string list)
        {
            return list.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim().Trim('"')).Where(t => t.Length > 0);
        }
    }

    /// <summary>
    /// One part of a condition expression (what stands inside include[...]) parsed.
    /// </summary>
    public class ConditionExpression
    {
        public ConditionExpression(string text, int offset = 0)
        {
            Text = text;
            Root = Node.Parse(text, offset);
            TagTokens = Token.Tokenize(text, offset).Where(t => t.Type == TokenType.Tag).ToList();
            Tags = TagTokens.Select(t => t.Text).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        public string Text { get; }

        public Node Root { get; }

        public List<Token> TagTokens { get; }

        public List<string> Tags { get; }

        /// <summary>
        /// True when the part is more than a list of tags joined by "or" (the basic editor's
        /// form): it uses and, not or parentheses.
        /// </summary>
        public bool IsAdvanced => Token.Tokenize(Text, 0).Any(t => t.Type == TokenType.And || t.Type == TokenType.Not || t.Type == TokenType.OpenGroup);
    }
}
