using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A dialog is a responder: its commands (toolbar buttons) come to OnCommand first. It keeps
    /// its settings below its registry key, and offers the helpers of the dialogs' pages.
    /// </summary>
    public partial class Dialog : IResponder, IResponderController
    {
        private ToolTip _toolTip;

        public virtual IResponder GetFirstResponder()
        {
            return this;
        }

        public virtual IResponder GetNextResponder()
        {
            return Owner as IResponder;
        }

        public virtual bool OnCommand(CommandContext cc)
        {
            return false;
        }

        /// <summary>
        /// Brings the dialog's controls up to date (OnUpdateUI), and its toolbars' commands.
        /// </summary>
        public void UpdateUI()
        {
            OnUpdateUI(null);
            foreach (var strip in Descendants<ToolStrip>(this))
                Command.UpdateItems(strip);
        }

        /// <summary>
        /// The dialog's settings (its size, the last choices made in it): a key named after the
        /// dialog below the program's registry.
        /// </summary>
        public Registry Registry => new Registry(Registry.Shared, "Dialogs/" + GetType().Name);

        protected virtual void LoadSettings()
        {
        }

        protected virtual void SaveSettings()
        {
        }

        /// <summary>
        /// Forgets the dialog's settings.
        /// </summary>
        protected virtual void ResetRegistry()
        {
            Registry.DeleteKey();
        }

        /// <summary>
        /// Focuses the control the user most likely wants to type into first.
        /// </summary>
        public virtual void SelectPrimary()
        {
        }

        /// <summary>
        /// The user changed a text box's text.
        /// </summary>
        protected virtual void OnTextChanged(Control c)
        {
        }

        /// <summary>
        /// The user left a text box whose text they changed.
        /// </summary>
        protected virtual void OnTextEditingEnded(Control c)
        {
        }

        public void SetToolTip(Control control, string text)
        {
            (_toolTip ??= new ToolTip()).SetToolTip(control, text);
        }

        public void CloseDialog()
        {
            if (Modal)
                DialogResult = DialogResult.Cancel;
            else
                Close();
        }

        public DialogPropertyPath GetMappedSyncName(Control c)
        {
            return GetSyncName(c);
        }

        /// <summary>
        /// A property of the dialog's bag as text, or the default when it has none.
        /// </summary>
        public string GetStringFromPropertyBag(PropertyPath path, string defaultValue)
        {
            return PropertyBag[path] as string ?? defaultValue;
        }

        public bool GetControlPropertyBool(Control control, string property, bool defaultValue)
        {
            object value = GetControlProperty(control, property);
            return value == null ? defaultValue : Convert.ToBoolean(value);
        }

        /// <summary>
        /// A colour written as a name ("White") or as #rrggbb; the default for none or another.
        /// </summary>
        protected static Color ParseColor(string value, Color defaultColor)
        {
            if (string.IsNullOrEmpty(value))
                return defaultColor;
            try
            {
                return ColorTranslator.FromHtml(value.Trim());
            }
            catch (Exception)
            {
                return defaultColor;
            }
        }

        public QuickHelpFlatButton CreateQuickHelpButton(Control control, AnchorStyles side)
        {
            return CreateQuickHelpButton(control, side, (string)null);
        }

        /// <summary>
        /// A quick-help button beside the control, placed in the given container.
        /// </summary>
        public QuickHelpFlatButton CreateQuickHelpButton(Control control, AnchorStyles side, Control container)
        {
            var button = CreateQuickHelpButton(control, side, (string)null);
            if (container != null && button.Parent != container)
            {
                var location = container.PointToClient(button.Parent.PointToScreen(button.Location));
                button.Parent.Controls.Remove(button);
                container.Controls.Add(button);
                button.Location = location;
                button.BringToFront();
            }
            return button;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && DialogResult == DialogResult.OK)
                SaveSettings();
        }
    }
}
