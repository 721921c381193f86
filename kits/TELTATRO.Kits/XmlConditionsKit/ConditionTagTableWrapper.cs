using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlConditionsKit
{
    /// <summary>
    /// The basic condition editor: a grid of the condition tags (Inner) with the action of each
    /// (include, exclude, shown by media query, or not set). Its value (Value, Text) is the
    /// expression the actions make.
    /// </summary>
    public class ConditionTagTableWrapper : UserControl
    {
        public ConditionTagTableWrapper()
        {
            Inner = new ConditionTagTable { Dock = DockStyle.Fill };
            Inner.ActionsChanged += (o, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(Inner);
        }

        public ConditionTagTable Inner { get; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IConditionTagProvider ConditionTagProvider { get; set; }

        /// <summary>
        /// Raised when the user changed an action.
        /// </summary>
        public event EventHandler ValueChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get { return Inner?.GetExpression(); }
            set { Inner?.SetExpression(value as string, false); }
        }

        public override string Text
        {
            get { return Value as string ?? string.Empty; }
            set { Value = value; }
        }
    }

    /// <summary>
    /// The grid of condition tags: a colour swatch, the tag ("Set.Tag", also the row's Tag) and
    /// its actions. A tag without include or exclude shows in grey what it does all the same
    /// (excluded when other tags are included, else included).
    /// </summary>
    public class ConditionTagTable : DataGridView
    {
        public const string Include = "include", Exclude = "exclude", NotSet = "(include)", MediaPrefix = "@media ";
        private static readonly string[] Media = { "web", "tablet", "mobile" };
        private readonly Dictionary<string, StringList> _actions = new Dictionary<string, StringList>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _undefined = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public ConditionTagTable()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            ReadOnly = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = SystemColors.Window;
            Columns.Add(new DataGridViewTextBoxColumn { Name = "Color", HeaderText = string.Empty, Width = 24 });
            Columns.Add(new DataGridViewTextBoxColumn { Name = "Tag", HeaderText = StringManager.Get(typeof(ConditionTagTable), 1, "Tag"), AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            Columns.Add(new DataGridViewTextBoxColumn { Name = "Action", HeaderText = StringManager.Get(typeof(ConditionTagTable), 2, "Action"), Width = 160 });
        }

        public event EventHandler ActionsChanged;

        /// <summary>
        /// Lists the provider's tags and the undefined ones (used by an expression but not in
        /// the project), keeping the actions already set.
        /// </summary>
        public void Load(IConditionTagProvider provider, StringList undefinedTags)
        {
            Rows.Clear();
            _undefined.Clear();
            var tags = new StringList();
            tags.AddUnique(provider?.GetConditionTags() ?? new StringList());
            foreach (string tag in undefinedTags ?? new StringList())
            {
                if (tags.AddUnique(tag))
                    _undefined.Add(tag);
            }
            foreach (string tag in tags)
                AddTagRow(tag, provider?.GetConditionTagBackgroundColor(tag) ?? Color.White);
            ShowActions();
        }

        /// <summary>
        /// Shows the tags of a set only (its name; "$undefined$" for the undefined tags; null for
        /// all) and selects the default tag when it is among them.
        /// </summary>
        public void Filter(string setName, string defaultTag)
        {
            CurrentCell = null;
            foreach (DataGridViewRow row in Rows)
            {
                string tag = (string)row.Tag;
                row.Visible = setName == null
                    || (setName == "$undefined$" ? _undefined.Contains(tag) : tag.StartsWith(setName + ".", StringComparison.OrdinalIgnoreCase));
            }
            ClearSelection();
            var selected = Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Visible && string.Equals((string)r.Tag, defaultTag, StringComparison.OrdinalIgnoreCase));
            if (selected != null)
            {
                CurrentCell = selected.Cells["Tag"];
                selected.Selected = true;
            }
        }

        public StringList GetTagActions(DataGridViewRow row)
        {
            return row?.Tag is string tag && _actions.TryGetValue(tag, out var actions) ? new StringList(actions) : new StringList();
        }

        /// <summary>
        /// Sets the rows' include/exclude action ("include", "exclude", or "(include)" for not
        /// set) or, when the actions name none of those, their media actions ("@media web", ...).
        /// </summary>
        public void SetTagActions(System.Collections.IEnumerable rows, StringList actions)
        {
            bool inclusion = actions.Any(a => a == Include || a == Exclude || a == NotSet);
            foreach (DataGridViewRow row in rows)
            {
                if (!(row.Tag is string tag))
                    continue;
                var current = GetTagActions(row);
                current.RemoveAll(a => inclusion ? !a.StartsWith(MediaPrefix) : a.StartsWith(MediaPrefix));
                current.AddRange(actions.Where(a => a != NotSet));
                _actions[tag] = current;
            }
            ShowActions();
            ActionsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The expression the actions make: "include[A or B], exclude[C], web[D]"; empty when no
        /// action is set.
        /// </summary>
        public string GetExpression()
        {
            var parts = new List<string>();
            foreach (string action in new[] { Include, Exclude }.Concat(Media.Select(m => MediaPrefix + m)))
            {
                var tags = Rows.Cast<DataGridViewRow>().Select(r => (string)r.Tag).Where(t => _actions.TryGetValue(t, out var a) && a.Contains(action)).ToList();
                if (tags.Count > 0)
                    parts.Add((action.StartsWith(MediaPrefix) ? action.Substring(MediaPrefix.Length) : action) + "[" + string.Join(" or ", tags.Select(Token.Escape)) + "]");
            }
            return string.Join(", ", parts);
        }

        /// <summary>
        /// Sets the actions an expression names (the tags of its include, exclude and media
        /// parts); a tag the grid does not list is added as undefined.
        /// </summary>
        public void SetExpression(string expression, bool notify)
        {
            _actions.Clear();
            if (!string.IsNullOrWhiteSpace(expression))
            {
                var applyer = new ConditionApplyer(expression);
                Assign(applyer.IncludeExpressionList, Include);
                Assign(applyer.ExcludeExpressionList, Exclude);
                Assign(applyer.WebExpressionList, MediaPrefix + "web");
                Assign(applyer.TabletExpressionList, MediaPrefix + "tablet");
                Assign(applyer.MobileExpressionList, MediaPrefix + "mobile");
            }
            ShowActions();
            if (notify)
                ActionsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Assign(List<string> tags, string action)
        {
            foreach (string tag in tags ?? new List<string>())
            {
                if (!Rows.Cast<DataGridViewRow>().Any(r => string.Equals((string)r.Tag, tag, StringComparison.OrdinalIgnoreCase)))
                {
                    _undefined.Add(tag);
                    AddTagRow(tag, Color.White);
                }
                if (!_actions.TryGetValue(tag, out var actions))
                    _actions[tag] = actions = new StringList();
                actions.AddUnique(action);
            }
        }

        private void AddTagRow(string tag, Color color)
        {
            int index = Rows.Add(string.Empty, tag, string.Empty);
            Rows[index].Tag = tag;
            Rows[index].Cells["Color"].Style.BackColor = color;
            Rows[index].Cells["Color"].Style.SelectionBackColor = color;
        }

        private void ShowActions()
        {
            bool anyIncluded = _actions.Values.Any(a => a.Contains(Include));
            foreach (DataGridViewRow row in Rows)
            {
                var actions = GetTagActions(row);
                bool set = actions.Contains(Include) || actions.Contains(Exclude);
                var shown = new StringList(actions);
                if (!set)
                    shown.Insert(0, anyIncluded ? "(" + Exclude + ")" : NotSet);
                row.Cells["Action"].Value = string.Join(", ", shown);
                row.Cells["Action"].Style.ForeColor = set ? SystemColors.WindowText : SystemColors.GrayText;
            }
        }
    }
}
