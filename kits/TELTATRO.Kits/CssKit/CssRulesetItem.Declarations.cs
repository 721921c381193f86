/*
 * Adds name-based wrappers, removal and cloning to rule sets. It also defines a rule set without
 * selectors that reads and writes an element's style attribute.
 */
using System;
using System.Linq;

namespace TELTATRO.CssKit
{
    public partial class CssRulesetItem : ICloneable
    {
        public string GetDeclarationValue(string property)
        {
            return GetValue(property);
        }

        public void SetDeclarationValue(string property, string value)
        {
            SetValue(property, value);
        }

        public void Remove(string property)
        {
            Declarations.RemoveAll(d => d.Key == property);
        }

        public object Clone()
        {
            // Creating by runtime type keeps a CssLocalStyleItem clone a CssLocalStyleItem; the
            // clone gets a new declaration list holding the same pairs.
            var copy = (CssRulesetItem)Activator.CreateInstance(GetType());
            copy.SelectorString = SelectorString;
            copy.Declarations.AddRange(Declarations);
            return copy;
        }
    }

    /// <summary>
    /// The declarations of an element's style attribute ("color: red; margin: 0"); as text they
    /// are the attribute's value.
    /// </summary>
    public class CssLocalStyleItem : CssRulesetItem
    {
        public static CssLocalStyleItem Parse(string style)
        {
            var item = new CssLocalStyleItem();
            foreach (string declaration in (style ?? string.Empty).Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon > 0)
                    item.SetValue(declaration.Substring(0, colon).Trim().ToLowerInvariant(), declaration.Substring(colon + 1).Trim());
            }
            return item;
        }

        public override string ToCssString()
        {
            // No selector, no braces and no closing ';', so the text fits back into a style
            // attribute.
            return string.Join("; ", Declarations.Select(d => d.Key + ": " + d.Value));
        }
    }
}
