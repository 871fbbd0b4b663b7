/*
 * Thin static wrappers over Newtonsoft.Json: ToObject parses JSON text into T, and ToJson
 * serializes any object with default settings.
 */
using Newtonsoft.Json;

namespace Checkup.DAL
{
    public static class JsonHelper
    {
        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
