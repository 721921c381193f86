namespace TELTATRO.CoreKit
{
    public partial class Controller
    {
        public Controller()
        {
        }

        /// <summary>
        /// A controller that logs to the given context (a new one when null).
        /// </summary>
        public Controller(ExecContext context)
        {
            ExecContext = context ?? new ExecContext();
        }
    }
}
