using Newtonsoft.Json;

namespace Fleet.Helper
{
    public static class JsonHelper
    {
        public static string ToJson(this object value)
            => JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
    }
}
