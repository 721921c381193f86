namespace TELTATRO.CoreKit
{
    public partial class ExecContext
    {
        /// <summary>
        /// A context for a window's job (a progress dialog's); it logs to the program's output.
        /// </summary>
        public ExecContext(System.Windows.Forms.Control owner) : this()
        {
            Owner = owner;
        }

        /// <summary>
        /// The window whose job logs here, if any.
        /// </summary>
        public System.Windows.Forms.Control Owner { get; }
    }
}
