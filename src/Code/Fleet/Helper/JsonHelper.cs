using Newtonsoft.Json;

namespace Fleet.Helper
{
    public static class JsonHelper
    {
        public static string ToJson(object value) => JsonConvert.SerializeObject(value);
        public static string ToJson<T>(this T value) => JsonConvert.SerializeObject(value);
    }
}
