using System.Text.Json;

namespace Tallarel.Core.App.Service.Utils
{
    /// <summary>
    /// Writes a value into one JSON string and reads it back, for the arguments that automation
    /// conditions and the older custom fields keep in a single text column. System.Text.Json with
    /// camel-case names, as the older fields' converters and ignore attributes are written for it.
    /// </summary>
    public static class CustomSerializer
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        public static string Serialize(object value) => JsonSerializer.Serialize(value, value?.GetType() ?? typeof(object), Options);

        public static T Deserialize<T>(string text) => string.IsNullOrEmpty(text) ? default(T) : JsonSerializer.Deserialize<T>(text, Options);
    }
}
