using Newtonsoft.Json;

namespace Tallarel.Core.App.Service.Utils
{
    /// <summary>
    /// Writes a value into one JSON string and reads it back, for the arguments that automation
    /// conditions and the older custom fields keep in a single text column.
    /// </summary>
    public static class CustomSerializer
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value);

        public static T Deserialize<T>(string text) => text == null ? default(T) : JsonConvert.DeserializeObject<T>(text);
    }
}
