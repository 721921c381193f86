using System;
using System.IO;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        private PropertyBag _newPropertyBag;

        /// <summary>
        /// True once the dialog has initialised (OnDialogInit ran).
        /// </summary>
        public bool HasInit { get; private set; }

        /// <summary>
        /// The wizard that shows the dialog as one of its pages, or null.
        /// </summary>
        public Dialog WizardDialog { get; set; }

        /// <summary>
        /// The changes the dialog makes (the properties edited, by path), kept apart from the
        /// properties it was given (PropertyBag) for its host to apply; null while the host wants
        /// the changes made in PropertyBag itself. A path with a null value resets the property.
        /// </summary>
        public PropertyBag NewPropertyBag
        {
            get { return _newPropertyBag; }
            set
            {
                _newPropertyBag = value;
                if (value != null)
                    value.PropertyChanged += (o, path) => OnSetPath(path, value[path]);
            }
        }

        /// <summary>
        /// The bag the dialog's changes go to.
        /// </summary>
        private PropertyBag ChangesBag => PropertiesDialog.NewPropertyBag ?? PropertiesDialog.PropertyBag;

        /// <summary>
        /// Makes sure the texts that depend on the dialog's settings are right (after init).
        /// </summary>
        public virtual void AssureLocalizedStrings()
        {
        }

        /// <summary>
        /// Told when files the dialog shows were changed by another program.
        /// </summary>
        public virtual void OnFileSystemChangedOutside(FileSystemEventArgs e)
        {
        }

        /// <summary>
        /// A property changed: the controls that show it show the new value.
        /// </summary>
        protected virtual void OnSetPath(PropertyPath path, object val)
        {
            foreach (var control in Descendants<Control>(this))
            {
                var name = GetSyncName(control);
                if (name != null && name.Equals(path))
                    SetControl1(control, val);
            }
        }

        /// <summary>
        /// The user changed a value in a control that holds several (a grid's cell).
        /// </summary>
        protected virtual void OnValueChanged(Control c)
        {
        }

        /// <summary>
        /// Puts a synced control's value into the bag (normalised); true when the value is dealt
        /// with.
        /// </summary>
        public virtual bool SaveToBag(Control c, PropertyBag bag, PropertyPath path, object newval)
        {
            bag[path] = NormalizeBagValue(path, newval);
            return true;
        }

        /// <summary>
        /// The form in which a value is kept (by default as it is).
        /// </summary>
        protected virtual object NormalizeBagValue(PropertyPath path, object val)
        {
            return val;
        }

        /// <summary>
        /// Sets one property as an undoable operation.
        /// </summary>
        public void RunOperation(PropertyPath path, object val, Control c)
        {
            var changes = new PropertyBag();
            changes[path] = NormalizeBagValue(path, val);
            RunOperation(changes, "Set " + path);
        }

        /// <summary>
        /// Sets the bag's properties (a null value resets one) as one undoable operation.
        /// </summary>
        public void RunOperation(PropertyBag changes, string name)
        {
            var target = ChangesBag;
            var operation = PropertiesDialog.OperationOriginator.StartOperation(name);
            foreach (var path in changes.Paths)
                operation.AddChange(new PropertyChange(target, path, changes[path]));
            operation.Run();
        }

        public void SelectItemAt(Control control, int index)
        {
            if (control is DataGridView grid && index >= 0 && index < grid.Rows.Count)
            {
                grid.ClearSelection();
                grid.CurrentCell = grid.Rows[index].Cells[0];
                grid.Rows[index].Selected = true;
            }
            else if (control is ListControl list && index < (Items(control)?.Count ?? 0))
                list.SelectedIndex = index;
        }

        /// <summary>
        /// Fits the grid's columns to their contents.
        /// </summary>
        public void UpdateColumns(DataGridView grid)
        {
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        public void SafeFocus(Control control)
        {
            if (control != null && control.CanFocus)
                control.Focus();
        }
    }
}
