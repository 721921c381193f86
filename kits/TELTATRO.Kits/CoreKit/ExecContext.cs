/*
 * Holds a job's log and its progress. Warnings and errors are kept in lists and written to Errors
 * with a "warning " or "error " prefix, while plain lines go to Output. All logging takes one
 * lock, so lines from several threads don't interleave; progress and the abort flag are set
 * without it. When a writer is null, nothing is written, but entries are still kept. Abort only
 * sets a flag, and the job stops only when it calls ThrowOnAborted or CheckAborted.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The context a job runs in: where its output, warnings and errors go, its progress (a main
    /// and a second-level counter), and whether it was asked to stop.
    /// </summary>
    public partial class ExecContext
    {
        /// <summary>
        /// Guards the writers and both entry lists for LogOutput, LogWarning and LogException.
        /// </summary>
        private readonly object _lock = new object();

        public ExecContext() : this(Console.Out, Console.Error)
        {
        }

        public ExecContext(TextWriter output, TextWriter errors)
        {
            Output = output;
            Errors = errors;
        }

        public TextWriter Output { get; set; }
        public TextWriter Errors { get; set; }

        public List<LogEntry> Warnings { get; } = new List<LogEntry>();
        public List<LogEntry> Exceptions { get; } = new List<LogEntry>();

        public int Progress { get; private set; }
        public int ProgressTotal { get; private set; }
        public int Progress2 { get; private set; }
        public int Progress2Total { get; private set; }

        public bool IsAborted { get; private set; }

        public void LogOutput(string message)
        {
            lock (_lock)
                Output?.WriteLine(message);
        }

        public void LogWarning(LogEntry entry)
        {
            lock (_lock)
            {
                Warnings.Add(entry);
                Errors?.WriteLine("warning " + entry);
            }
        }

        public void LogWarning(string format, int errorId, params object[] args)
        {
            // Null args count as none. A format that has placeholders but no arguments makes
            // string.Format throw.
            LogWarning(new LogEntry { Message = string.Format(format, args ?? new object[0]), ErrorID = errorId });
        }

        public void LogException(LogEntry entry)
        {
            lock (_lock)
            {
                Exceptions.Add(entry);
                Errors?.WriteLine("error " + entry);
            }
        }

        public void LogException(Exception e)
        {
            // Only the message is kept; the exception's type and stack trace are dropped.
            LogException(new LogEntry { Message = e.Message });
        }

        public void SetProgress(int value, int total)
        {
            Progress = value;
            ProgressTotal = total;
        }

        public void IncProgress(int by = 1)
        {
            // Nothing checks the count against ProgressTotal, so Progress can go past it.
            Progress += by;
        }

        public void SetProgress2(int value, int total)
        {
            Progress2 = value;
            Progress2Total = total;
        }

        public void IncProgress2(int by = 1)
        {
            Progress2 += by;
        }

        /// <summary>
        /// Asks the job to stop at its next check.
        /// </summary>
        public void Abort()
        {
            IsAborted = true;
        }

        public void ThrowOnAborted()
        {
            // OperationCanceledException lets callers end the job through the usual cancellation
            // handling.
            if (IsAborted)
                throw new OperationCanceledException();
        }
    }
}
