/*
 * Result type that reports success or a list of errors; subclasses add a payload or an HTTP
 * status.
 */
using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.CloudApiKit.Helpers
{
    public class MadCloudResult
    {

        private IEnumerable<string> _errors;
        /// <summary>
        /// A result succeeds when Errors is null (never set, as with the default constructor) or
        /// empty.
        /// </summary>
        public bool Succeeded { get { return Errors == null || !Errors.Any(); } }
        public IEnumerable<string> Errors
        {
            get { return _errors; }
            // Assigning null stores an empty list, so Errors is null only if it was never set.
            set { _errors = value ?? new List<string>(); }
        }

        public MadCloudResult() { }

        public MadCloudResult(IEnumerable<string> errors)
        {
            if (errors == null)
                return;
            // An empty sequence leaves Errors null, so the result counts as succeeded.
            var array = errors as string[] ?? errors.ToArray();
            if (!array.Any())
                return;
            Errors = array;
        }

        public MadCloudResult(string error,string lastCompilerError = null)
        {
            // With one argument Errors is [error]; with both it is [error, lastCompilerError].
            Errors = lastCompilerError == null ? new[] { error } : new[] { error, lastCompilerError };
        }  
    }
}
