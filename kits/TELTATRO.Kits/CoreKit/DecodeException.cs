using System;
using System.Runtime.Serialization;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A body that a codec could not decode as the type asked for. Payload is the body as it
    /// came, so a caller can decode it again in another shape.
    /// </summary>
    public class DecodeException : SerializationException
    {
        public DecodeException(string message, byte[] payload, Exception innerException) : base(message, innerException)
        {
            Payload = payload;
        }

        public byte[] Payload { get; }
    }
}
