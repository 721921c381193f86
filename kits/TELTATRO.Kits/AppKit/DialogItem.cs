namespace TELTATRO.AppKit
{
    /// <summary>
    /// An entry of a dialog's list control: the value it stands for and the text shown.
    /// </summary>
    public class DialogItem
    {
        public DialogItem(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; }

        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
