using System.Collections.Generic;
using TELTATRO.CloudApiKit.Helpers;

namespace TELTATRO.CloudApiKit.Helpers
{
    /// <summary>
    /// A <see cref="MadCloudResult"/> implementation with a <see cref="Result"/> to indicate result
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MadCloudResult<T> : MadCloudResult where T : class
    {
        /// <summary>
        /// Result is set apart from Errors. A result can carry both data and errors.
        /// </summary>
        public MadCloudResult() { }

        /// <summary>
        /// Errors stay null, so this reports success.
        /// </summary>
        public MadCloudResult(T data) { Result = data; }

        public MadCloudResult(IEnumerable<string> errors) : base(errors){}

        /// <summary>
        /// Passes only one error. The base class's optional second error is not offered here.
        /// </summary>
        public MadCloudResult(string error) : base(error){}

        public T Result { get; set; }
    }   
}
