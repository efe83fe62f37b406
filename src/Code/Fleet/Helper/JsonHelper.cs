using Newtonsoft.Json;

namespace Fleet.Helper
{
    public static class JsonHelper
    {
        public static string ToJson(object value) => JsonConvert.SerializeObject(value);
    }
}
