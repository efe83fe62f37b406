/*
 * Newtonsoft serialization with reference loops ignored, so a property pointing back to an object
 * already being written is skipped instead of throwing.
 */
using Newtonsoft.Json;

namespace Fleet.Helper
{
    public static class JsonHelper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

        public static string ToJson(this object other) => JsonConvert.SerializeObject(other, Settings);

        public static string ToJson<T>(T value) => JsonConvert.SerializeObject(value, Settings);
    }
}
