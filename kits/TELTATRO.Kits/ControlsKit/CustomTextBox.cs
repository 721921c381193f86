using System.Windows.Forms;

namespace TELTATRO.ControlsKit
{
    /// <summary>
    /// A text box whose value is its text, with a hint (DefaultText) for what an empty box means.
    /// </summary>
    public class CustomTextBox : TextBox
    {
        /// <summary>
        /// What an empty box stands for ("(Default) use target name"); shown as the tooltip.
        /// </summary>
        public string DefaultText
        {
            get { return _defaultText; }
            set
            {
                _defaultText = value;
                _hint.SetToolTip(this, value);
            }
        }

        private string _defaultText;
        private readonly ToolTip _hint = new ToolTip();

        /// <summary>
        /// The text; null empties the box.
        /// </summary>
        public string Value
        {
            get { return Text; }
            set { Text = value ?? string.Empty; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _hint.Dispose();
            base.Dispose(disposing);
        }
    }
}
