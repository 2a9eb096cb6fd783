/*
 * Reads DefaultTicketVisibilitySettings from JSON by buffering the object and populating a new
 * instance. CanWrite is false, so Json.NET serializes the type on its own and never calls
 * WriteJson.
 */
namespace Tallarel.Helpdesk.RestApi.Serialization.UserTicketVisibility {
    using Tallarel.Helpdesk.RestModels.Resources.Users;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Web;

    public class DefaultTicketVisibilitySettingsConverter : JsonConverter {
        public override bool CanWrite {
            get { return false; }
        }

        public override bool CanConvert(Type objectType) {
            return objectType == typeof(DefaultTicketVisibilitySettings);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            JObject jsonObject = JObject.Load(reader);

            object settings = new DefaultTicketVisibilitySettings();

            // Populate fills the fresh instance from the buffered token instead of deserializing
            // the same type again, which keeps this converter from being invoked a second time for
            // that object.
            serializer.Populate(jsonObject.CreateReader(), settings);

            return settings;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotImplementedException();
        }
    }
}
