using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        private readonly Dictionary<Control, Dictionary<string, object>> _namedControlProperties = new Dictionary<Control, Dictionary<string, object>>();

        /// <summary>
        /// A temporary file the dialog writes (a preview); deleted when the dialog is disposed.
        /// </summary>
        public IUrl TempUrl { get; set; }

        /// <summary>
        /// The editor that opened the dialog: its owner's, else the program's primary editor.
        /// </summary>
        public Editor FindCallerEditor()
        {
            return (Owner as Dialog)?.FindCallerEditor() ?? Application.Shared?.PrimaryEditor ?? new Editor();
        }

        /// <summary>
        /// The property a control shows, or null for a control that shows none: by default
        /// "sync_" + path names it.
        /// </summary>
        public virtual DialogPropertyPath GetSyncName(Control c)
        {
            if (GetControlProperty(c, "sync") is string sync)
                return new DialogPropertyPath(sync);
            string name = c.Name ?? string.Empty;
            return name.StartsWith(DialogPropertyPath.SyncPrefix) ? PathOf(c) : null;
        }

        /// <summary>
        /// The value a synced control gives its property (by default its value, GetControl).
        /// </summary>
        public virtual object GetControl1(Control c)
        {
            return GetControl(c);
        }

        /// <summary>
        /// Shows a property's value in its synced control (by default SetControl).
        /// </summary>
        public virtual void SetControl1(Control c, object val)
        {
            SetControl(c, val);
        }

        public void SetControlProperty(Control control, string property, object value)
        {
            if (!_namedControlProperties.TryGetValue(control, out var properties))
                _namedControlProperties[control] = properties = new Dictionary<string, object>();
            properties[property] = value;
        }

        public object GetControlProperty(Control control, string property)
        {
            return _namedControlProperties.TryGetValue(control, out var properties) && properties.TryGetValue(property, out var value) ? value : null;
        }

        /// <summary>
        /// Adds the item that stands for the default: an empty value shown as "(default)".
        /// </summary>
        public void AddDefaultList(Control control)
        {
            AddDefaultList(control, StringManager.Get(typeof(Dialog), 1, "(default)"));
        }

        /// <summary>
        /// Called once the dialog shows.
        /// </summary>
        protected virtual void OnDialogVisible(EventArgs e)
        {
        }

        /// <summary>
        /// Called when the user picks another item of a list.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(Control c)
        {
        }

        /// <summary>
        /// Called when the user clicks a button (other than the accept and cancel buttons); true
        /// when the dialog handled the click.
        /// </summary>
        protected virtual bool OnControlClicked(Control c)
        {
            return false;
        }

        /// <summary>
        /// Called after the user changed a control (typed, picked, checked, clicked), so that the
        /// dialog can bring its other controls up to date.
        /// </summary>
        protected virtual void OnUpdateUI(Control c)
        {
        }

        /// <summary>
        /// The dialog is not being taken down.
        /// </summary>
        private bool Live => !Disposing && !IsDisposed;

        /// <summary>
        /// A control's change comes from the user (not from the dialog setting it, nor from the
        /// dialog being taken down).
        /// </summary>
        private bool UserChange => InSetControl == 0 && Live;

        /// <summary>
        /// Once the dialog and its panels have initialised: HasInit is set, the texts are made
        /// sure of, and the controls' changes are passed to the dialog's handlers.
        /// </summary>
        private void AfterDialogInit()
        {
            if (HasInit)
                return;
            HasInit = true;
            AssureLocalizedStrings();
            LoadSettings();
            // A button that closes the dialog with OK accepts its input first (validate, accept);
            // so does the dialog's OK button (mOK) where no accept button is set.
            foreach (var ok in Descendants<Button>(this).Where(b => b.DialogResult == DialogResult.OK || (AcceptButton == null && b.Name == "mOK" && b.DialogResult == DialogResult.None)).ToList())
            {
                ok.DialogResult = DialogResult.None;
                ok.Click += (o, e) => Accept();
            }
            foreach (var control in Descendants<Control>(this))
            {
                var c = control;
                switch (c)
                {
                    case DataGridView grid:
                        grid.SelectionChanged += (o, e) => { if (UserChange) { OnSelectedIndexChanged(c); OnUpdateUI(c); } };
                        // The cells the dialog writes while it handles a change are its own.
                        grid.CellValueChanged += (o, e) =>
                        {
                            if (!UserChange || e.RowIndex < 0)
                                return;
                            InSetControl++;
                            try
                            {
                                OnValueChanged(c);
                            }
                            finally
                            {
                                InSetControl--;
                            }
                            OnUpdateUI(c);
                        };
                        break;
                    case Button button when button != AcceptButton && button != CancelButton:
                        button.Click += (o, e) => { if (Live) { OnControlClicked(c); OnUpdateUI(c); } };
                        break;
                    case PictureBox _:
                    case Label _:
                        c.Click += (o, e) => OnControlClicked(c);
                        break;
                    case ComboBox combo:
                        combo.SelectedIndexChanged += (o, e) => { if (UserChange) { OnSelectedIndexChanged(c); OnUpdateUI(c); } };
                        if (combo.DropDownStyle != ComboBoxStyle.DropDownList)
                            combo.TextUpdate += (o, e) => { if (Live) OnUpdateUI(c); };
                        break;
                    case ListBox list:
                        list.SelectedIndexChanged += (o, e) => { if (UserChange) { OnSelectedIndexChanged(c); OnUpdateUI(c); } };
                        break;
                    case CheckBox check:
                        check.Click += (o, e) => OnControlClicked(c);
                        check.CheckedChanged += (o, e) => { if (UserChange) { OnValueChanged(c); OnUpdateUI(c); } };
                        break;
                    case RadioButton radio:
                        // A choice among radio buttons is a change of the value of the control
                        // that holds them.
                        radio.Click += (o, e) => OnControlClicked(c);
                        radio.CheckedChanged += (o, e) => { if (UserChange && radio.Checked) { OnValueChanged(radio.Parent); OnUpdateUI(c); } };
                        break;
                    case TextBoxBase text:
                        text.TextChanged += (o, e) => { if (UserChange) OnTextChanged(c); if (Live) OnUpdateUI(c); };
                        text.Leave += (o, e) => { if (text.Modified) { text.Modified = false; OnTextEditingEnded(c); } };
                        break;
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (TempUrl != null && TempUrl.DoesFileExist())
                FileSystem.Shared.TryDeleteFile(TempUrl);
        }
    }
}
