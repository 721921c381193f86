using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Turns request bodies into bytes and reply bodies back into objects.
    /// </summary>
    public interface ICodec
    {
        string ContentType { get; }
        byte[] Encode<T>(T item);
        T Decode<T>(byte[] content);
        T Decode<T>(string content);
    }

    /// <summary>
    /// The codecs the web-request framework offers. Json follows the types' DataContract and
    /// DataMember names (EmitDefaultValue and IsRequired included); dictionaries are plain JSON
    /// objects.
    /// </summary>
    public static class Codecs
    {
        public static ICodec Json { get; } = new JsonCodec();

        /// <summary>
        /// Encoded bytes as the UTF-8 text they hold.
        /// </summary>
        public static string Utf8String(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        private class JsonCodec : ICodec
        {
            private static readonly DataContractJsonSerializerSettings Settings = new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true };

            public string ContentType => "application/json";

            public byte[] Encode<T>(T item)
            {
                using (var stream = new MemoryStream())
                {
                    new DataContractJsonSerializer(typeof(T), Settings).WriteObject(stream, item);
                    return stream.ToArray();
                }
            }

            /// <summary>
            /// An empty body decodes to the type's default value; a body that does not decode as T
            /// throws a DecodeException (a SerializationException) holding it.
            /// </summary>
            public T Decode<T>(byte[] content)
            {
                if (content == null || content.Length == 0)
                    return default(T);
                try
                {
                    using (var stream = new MemoryStream(content))
                        return (T)new DataContractJsonSerializer(typeof(T), Settings).ReadObject(stream);
                }
                catch (System.Exception e) when (!(e is DecodeException))
                {
                    throw new DecodeException(e.Message, content, e);
                }
            }

            public T Decode<T>(string content)
            {
                return Decode<T>(content == null ? null : Encoding.UTF8.GetBytes(content));
            }
        }
    }
}
