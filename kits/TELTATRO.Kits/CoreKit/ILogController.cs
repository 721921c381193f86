namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Where a job's messages go: output lines, warnings and errors (with their error ids), for
    /// the current file or the whole job.
    /// </summary>
    public interface ILogController
    {
        void LogLine(string msg);

        void LogLine(string format, params object[] args);

        void LogWarning(string msg, int errorID);

        void LogWarning(string format, int errorID, params object[] args);

        void LogWarning(LogEntry e);

        void LogError(string msg, params object[] args);

        void LogError(string msg, int errorID, params object[] args);

        void LogError(LogEntry e);

        void LogCurrentFileWarning(string text, int errorID);

        void LogCurrentFileError(string text);

        void RaiseException(string msg, int errorID);

        void RaiseCurrentFileException(string text, int errorID);
    }
}
