using System;

namespace TELTATRO.MsWordAsposeKit
{
    /// <summary>
    /// A Word document operation that cannot be done (no document open, another one already open).
    /// </summary>
    public class MsWordAsposeException : Exception
    {
        public MsWordAsposeException(string message)
            : base(message)
        {
        }
    }
}
