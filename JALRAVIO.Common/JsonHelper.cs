/*
 * A thin static wrapper that passes JSON text straight to Json.NET.
 */
using Newtonsoft.Json;

namespace JALRAVIO.Common
{
    public static class JsonHelper
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
