/*
 * Reads a BaseCondition from JSON for the update model, creating a CategoryCondition or a
 * GroupCondition according to the "type" property and filling it from the same JSON.
 */
namespace Tallarel.Helpdesk.RestApi.Serialization.UserTicketVisibility {
    using Tallarel.Helpdesk.RestModels.Resources.Users;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Web;
    using Tallarel.Helpdesk.RestModels.TicketVisibility;
    using System.Security.Policy;

    public class UserTicketVisibilityUpdateConditionConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return objectType == typeof(BaseCondition);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            JObject jsonObject = JObject.Load(reader);

            object condition = null;
            // Only "Category" and "RequesterUserGroup", in exactly that casing, are accepted; any
            // other value throws NotSupportedException, and a missing property fails at the
            // ToString call.
            string type = jsonObject["type"].ToString();
            switch (type) {
            case "Category":
                condition = new CategoryCondition();
                break;
            case "RequesterUserGroup":
                condition = new GroupCondition();
                break;
            default:
                throw new NotSupportedException("Condition type is not supported!");
            }

            // Populate replays the buffered JObject into the chosen instance; buffering was needed
            // so "type" could be read before the target class was known.
            serializer.Populate(jsonObject.CreateReader(), condition);

            return condition;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotImplementedException();
        }
    }
}
