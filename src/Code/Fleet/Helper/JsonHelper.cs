using Newtonsoft.Json;

namespace Fleet.Helper
{
    public static class JsonHelper
    {
        public static string ToJson(this object other) => JsonConvert.SerializeObject(other, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
    }
}
