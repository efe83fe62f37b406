using Newtonsoft.Json;

namespace Fleet.Helper
{
    public static class JsonHelper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

        public static string ToJson(object value) => JsonConvert.SerializeObject(value, Settings);
        public static string ToJson<T>(this T value) => JsonConvert.SerializeObject(value, Settings);
    }
}
