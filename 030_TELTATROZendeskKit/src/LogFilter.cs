/*
 * Forwards log output to an optional ExecContext while suppressing repeated warnings and errors.
 * Warn and Error remember each text in a set and call the supplied callback only the first time
 * that exact text appears. Every warning and error method routes through them. Formatted variants
 * build the text with string.Format before the duplicate check, so the set holds the final
 * message.
 */
using System;
using TELTATRO.CoreKit;
using System.Collections.Generic;

namespace TELTATRO.ZendeskKit
{
    public class LogFilter : ILogController
    {
        /// <summary>
        /// The two sets are separate, so the same text can be reported once as a warning and once
        /// as an error.
        /// </summary>
        protected HashSet<string> Warnings { get; } = new HashSet<string>();
        protected HashSet<string> Errors { get; } = new HashSet<string>();
        public ExecContext ExecContext { get; set; }

        public void Log(string msg)
        {
            ExecContext?.LogOutput(msg);
        }

        public void Warn(string text,Action<string> a)
        {
            // The text is recorded even when ExecContext is null, so a message sent before
            // ExecContext is assigned is never reported later.
            if (!Warnings.Contains(text))
                a(text);
            Warnings.Add(text);
        }

        public void Error(string text, Action<string> a)
        {
            if (!Errors.Contains(text))
                a(text);
            Errors.Add(text);
        }
        
        public void LogCurrentFileWarning(string text, int errorID)
        {
            Warn(text,t =>
            {
                ExecContext?.LogWarning(text, errorID);
            });
        }

        /// <summary>
        /// The text is logged as it is, without formatting, so it may hold braces.
        /// </summary>
        public void LogCurrentFileError(string text)
        {
            Error(text, t => { ExecContext?.Log("error", t);});
        }

        public void LogError(string msg, params object[] args)
        {
            Error(string.Format(msg, args), t => { ExecContext?.Log("error", t);});
        }

        public void LogError(string msg, int errorID, params object[] args)
        {
            // The duplicate check uses only the formatted text, so the same message sent with two
            // different errorIDs is logged once.
            Error(string.Format(msg, args), t => 
            { 
                ExecContext?.Log("error", new LogEntry { Message = t, ErrorID = errorID }); 
            });
        }

        public void LogError(LogEntry e)
        {
            Error(e.Message, t => ExecContext?.Log("error", e));
        }

        public void LogLine(string msg)
        {
            ExecContext?.LogOutput(msg);
        }

        public void LogLine(string format, params object[] args)
        {
            ExecContext?.LogOutput(string.Format(format, args));
        }

        public void LogWarning(string format, int errorID, params object[] args)
        {
            Warn(string.Format(format, args), t => ExecContext?.LogWarning(t, errorID));            
        }

        public void LogWarning(string msg, int errorID)
        {
            Warn(msg, t => ExecContext?.LogWarning(t, errorID));
        }

        public void LogWarning(LogEntry e)
        {
            Warn(e.Message, t => ExecContext?.LogWarning(e));
        }

        public void RaiseCurrentFileException(string text, int errorID)
        {
            LogError(new LogEntry { Message = text, ErrorID = errorID });
        }

        public void RaiseException(string msg, int errorID)
        {
            // Resolves to LogError(string, int, params object[]) with no args. The msg therefore
            // still goes through string.Format, and it is logged rather than thrown.
            LogError(msg, errorID);
        }
    }
}
