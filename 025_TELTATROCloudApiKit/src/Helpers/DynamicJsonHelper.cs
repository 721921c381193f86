/*
 * Converts a dynamic object to T with Json.NET by serializing it to a JSON string and
 * deserializing that string as T.
 */
using System;
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Helpers
{
    public static class DynamicJsonHelper
    {
        public static T Convert<T>(dynamic data)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(data));
        }
    }
}
