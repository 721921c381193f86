using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;

namespace Web.ContentServices
{
    /// <summary>
    /// A simple logger for Content Services
    /// </summary>
    public class PerformanceLogger : IDisposable
    {
        // To detect redundant calls
        private bool _disposed;
        /// <summary>
        /// Started in the constructor and stopped only on explicit disposal, so the logged time
        /// covers the whole using block.
        /// </summary>
        private Stopwatch _stopwatch;
        private ILogger _logger;
        private IDisposable _scope;


        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceLogger"/> class.
        /// </summary>
        /// <param name="logger">ILogger instance</param>
        /// <param name="method">Function/Method name - typically nameof</param>
        public PerformanceLogger(ILogger logger, string method)
        {
            _logger = logger;
            // The method name becomes a logging scope, so every entry written inside the using
            // block carries it until disposal.
            _scope = _logger.BeginScope(method);
            _stopwatch = new Stopwatch();
            _stopwatch.Start();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PerformanceLogger"/> class.
        /// </summary>
        ~PerformanceLogger()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose method - called by the using statement.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected dispose method.
        /// </summary>
        /// <param name="disposing">True when disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the timing is logged and the scope closed at
            // most once.
            if (_disposed)
            {
                return;
            }

            // Only logs when disposed explicitly; a finalizer run skips the logger and scope,
            // since those managed objects may already be finalized.
            if (disposing)
            {
                _stopwatch.Stop();
                // Logged at Debug level, so timings only appear when the configured minimum level
                // allows Debug.
                _logger.LogDebug($"This method took {_stopwatch.ElapsedMilliseconds}ms");
                _scope.Dispose();
            }

            // Indicate that the instance has been disposed.
            _disposed = true;
        }
    }
}
