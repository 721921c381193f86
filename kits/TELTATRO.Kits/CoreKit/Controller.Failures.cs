using System;
using TELTATRO.CommonInterfacesKit;

namespace TELTATRO.CoreKit
{
    public partial class Controller : IController
    {
        /// <summary>
        /// The job's last failure (its context's).
        /// </summary>
        public Exception LastException => ExecContext?.LastException;

        public string LastExceptionString => LastException?.Message;
    }
}
