namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Base of the objects that run a job (publishers, importers, exporters): they carry the
    /// context the job logs to.
    /// </summary>
    public partial class Controller
    {
        public ExecContext ExecContext { get; set; } = new ExecContext();
    }
}
