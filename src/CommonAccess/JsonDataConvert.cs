using Newtonsoft.Json;

namespace CommonAccess
{
    /// <summary>
    /// Conversions between objects and JSON text, handing on to Newtonsoft.Json.
    /// </summary>
    public class JsonDataConvert
    {
        public string ClassToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public object JsonToClass(string json, System.Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
