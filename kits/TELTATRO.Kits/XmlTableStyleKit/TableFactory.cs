/*
 * Applies a table stylesheet by adding classes and col elements to a topic's table. ApplyStyle
 * loads the stylesheet and writes its address and class on the table. It then hands each row
 * section to ApplyRows. Last, it inserts col elements for the column styles. Every style name is
 * first filtered through HasRule against the computed stylesheet, so only names the stylesheet has
 * a rule for are used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlTableStyleKit
{
    /// <summary>
    /// Applies a table stylesheet to a table of a topic: the table names the stylesheet
    /// (style="mc-table-style: url('...');") and gets its class, each header, body and footer row
    /// the class of its section's styles in turn, and col elements give the columns theirs. A
    /// class is given only where the stylesheet has a rule for it.
    /// </summary>
    public class TableFactory
    {
        private readonly CssComputedStylesheet _stylesheet;
        private readonly XmlNode _table;
        private readonly IUrl _topic;

        public TableFactory(CssComputedStylesheet stylesheet, XmlNode table, IUrl topic)
        {
            _stylesheet = stylesheet;
            _table = table;
            _topic = topic;
        }

        public void ApplyStyle(IUrl tableStyle)
        {
            var style = new XmlTableStyle();
            if (!style.TryLoad(tableStyle))
                return;
            string prefix = "TableStyle-" + style.Name;
            // The stylesheet address is written relative to the topic's folder, not as the
            // absolute url passed in.
            _table.SetAttributeString("style", "mc-table-style: url('" + tableStyle.ToRelative(_topic.ToFolder()).ToUrl().OriginalString + "');");
            _table.AddClass(prefix);

            ApplyRows(_table.LookupChild("thead"), prefix + "-Head-", style.GetStyleNames("HeadStyles"));
            // A table without tbody has its body style classes applied to the tr elements directly
            // under the table.
            ApplyRows(_table.LookupChild("tbody") ?? _table, prefix + "-Body-", style.GetStyleNames("BodyStyles"));
            ApplyRows(_table.LookupChild("tfoot"), prefix + "-Foot-", style.GetStyleNames("FootStyles"));

            var columns = style.GetStyleNames("ColumnStyles").Where(name => HasRule(prefix + "-Column-" + name)).ToList();
            // The number of cells in the first tr that CollectAll yields decides how many col
            // elements are made.
            var firstRow = _table.CollectAll().FirstOrDefault(node => node.Name == "tr");
            // Existing col elements are left alone; columns are added only when the table has
            // none.
            if (columns.Count > 0 && firstRow != null && _table.LookupChild("col") == null)
            {
                int count = firstRow.ChildNodes.Cast<XmlNode>().Count(cell => cell.Name == "td" || cell.Name == "th");
                XmlNode before = _table.FirstChild;
                // The col elements go after a leading caption, so the caption stays the table's
                // first child.
                if (before?.Name == "caption")
                    before = before.NextSibling;
                for (int i = 0; i < count; i++)
                {
                    var col = _table.OwnerDocument.CreateElement("col");
                    // Column names repeat in turn: with styles A and B and five cells, the columns
                    // get A, B, A, B, A.
                    col.SetAttribute("class", prefix + "-Column-" + columns[i % columns.Count]);
                    _table.InsertBefore(col, before);
                }
            }
        }

        private void ApplyRows(XmlNode section, string prefix, List<string> names)
        {
            names = names.Where(name => HasRule(prefix + name)).ToList();
            if (section == null || names.Count == 0)
                return;
            int i = 0;
            // Only direct tr children are counted, so names cycle per row: three rows with names X
            // and Y get X, Y, X.
            foreach (XmlNode row in section.ChildNodes.Cast<XmlNode>().Where(node => node.Name == "tr").ToList())
                row.AddClass(prefix + names[i++ % names.Count]);
        }

        private bool HasRule(string className)
        {
            // With no stylesheet, every class counts as having a rule; otherwise any selector
            // ending in ".class" matches.
            return _stylesheet == null || _stylesheet.Rules.Any(rule => rule.Selectors.Any(s => s.EndsWith("." + className)));
        }
    }
}
