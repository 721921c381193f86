using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
    public partial class Dialog
    {
        /// <summary>
        /// The button that applies the dialog's input; the accept button when it is the same.
        /// </summary>
        public IButtonControl ApplyButton { get; set; }

        public object GetControlValue(Control control)
        {
            return GetControl(control);
        }

        /// <summary>
        /// Fills a list with the items load gives (none when it gives null) and selects again the
        /// value it showed, or else the value of its property.
        /// </summary>
        public async Task LoadListAsync(Control control, Func<Task<List<DialogItem>>> load)
        {
            object value = GetControl(control);
            var path = GetSyncName(control);
            if (value == null && path != null)
                value = PropertiesDialog.PropertyBag[path];
            SetControlProperty(control, ControlProperties.loading, true);
            var items = await load();
            SetControlProperty(control, ControlProperties.loading, false);
            InSetControl++;
            try
            {
                ClearList(control);
                foreach (var item in items ?? new List<DialogItem>())
                    AddList(control, item.Value, item.Text);
            }
            finally
            {
                InSetControl--;
            }
            if (value != null)
                SetControl(control, value);
        }
    }
}
