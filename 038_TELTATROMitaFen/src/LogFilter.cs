/*
 * Log controller that passes messages to an ExecContext and reports each distinct warning text and
 * each distinct error text only once. Warn and Error keep separate sets of texts already seen and
 * run the given callback only for a text not yet in the set. Plain output lines are never
 * filtered. When ExecContext is null, nothing is written, but texts are still recorded as seen.
 */
using System;
using TELTATRO.CoreKit;

namespace TELTATRO.MitaFen
{
    using System.Collections.Generic;

    public class LogFilter : ILogController
    {
        /// <summary>
        /// Assigned from outside after construction; until then every write is a no-op through the
        /// null-conditional calls.
        /// </summary>
        public ExecContext ExecContext { get; set; }
        /// <summary>
        /// Separate sets, so the same text can be reported once as a warning and once more as an
        /// error.
        /// </summary>
        protected HashSet<string> Warnings { get; } = new();
        protected HashSet<string> Errors { get; } = new();

        public void Log(string msg) => ExecContext?.LogOutput(msg);

        public void Warn(string text, Action<string> a)
        {
            // The text is added after the check whatever the callback does, so a repeat is dropped
            // even if the first call wrote nothing because ExecContext was null.
            if (!Warnings.Contains(text))
            {
                a(text);
            }

            Warnings.Add(text);
        }

        public void Error(string text, Action<string> a)
        {
            if (!Errors.Contains(text))
            {
                a(text);
            }

            Errors.Add(text);
        }

        public void LogCurrentFileWarning(string text, int errorID) => Warn(text, t => ExecContext?.LogWarning(text, errorID));
        
        public void LogCurrentFileError(string text) => Error(text, t => ExecContext?.Log("error", t));

        /// <summary>
        /// The set holds the formatted text, so the same format with different arguments counts as
        /// distinct errors.
        /// </summary>
        public void LogError(string msg, params object[] args) => Error(string.Format(msg, args), t => ExecContext?.Log("error", t));

        public void LogError(string msg, int errorID, params object[] args) => Error(string.Format(msg, args), t => ExecContext?.Log("error", new LogEntry {Message = t, ErrorID = errorID}));
        
        /// <summary>
        /// Deduplicated on e.Message alone, in the same set as the string overloads; a LogEntry
        /// with the same message but another ErrorID is dropped.
        /// </summary>
        public void LogError(LogEntry e) => Error(e.Message, t => ExecContext?.Log("error", e));
        
        public void LogLine(string msg) => ExecContext?.LogOutput(msg);

        public void LogLine(string format, params object[] args) => ExecContext?.LogOutput(string.Format(format, args));

        public void LogWarning(string format, int errorID, params object[] args) => Warn(string.Format(format, args), t => ExecContext?.LogWarning(t, errorID));

        public void LogWarning(string msg, int errorID) => Warn(msg, t => ExecContext?.LogWarning(t, errorID));

        public void LogWarning(LogEntry e) => Warn(e.Message, t => ExecContext?.LogWarning(e));

        /// <summary>
        /// Logs the text as an error entry and throws nothing.
        /// </summary>
        public void RaiseCurrentFileException(string text, int errorID) => LogError(new LogEntry {Message = text, ErrorID = errorID});
        
        /// <summary>
        /// Goes through LogError, so it is deduplicated and never throws.
        /// </summary>
        public void RaiseException(string msg, int errorID) => LogError(msg, errorID);
    }
}
