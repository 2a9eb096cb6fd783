/*
 * Deserializes a UserTicketVisibilityCondition into one of two condition classes, chosen by the
 * JSON "type" property. The chosen object is then filled from the same JSON.
 */
namespace Tallarel.Helpdesk.RestApi.Serialization.UserTicketVisibility {
    using Tallarel.Helpdesk.RestModels.Resources.Users;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Web;

    public class UserTicketVisibilityConditionConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return objectType == typeof(UserTicketVisibilityCondition);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            JObject jsonObject = JObject.Load(reader);

            object condition = null;
            // Matching is exact and case-sensitive: "Category" selects
            // UserCategoriesVisibilityCondition, "RequesterUserGroup" selects
            // UserGroupVisibilityCondition, and any other value throws NotSupportedException. A
            // body with no "type" property fails before the switch, because the indexer returns
            // null and ToString is called on it.
            string type = jsonObject["type"].ToString();
            switch (type) {
            case "Category":
                condition = new UserCategoriesVisibilityCondition();
                break;
            case "RequesterUserGroup":
                condition = new UserGroupVisibilityCondition();
                break;
            default:
                throw new NotSupportedException("Condition type is not supported!");
            }

            // The JSON was loaded into a JObject first so "type" could be read before picking the
            // class; its buffered tokens are now replayed into the chosen object.
            serializer.Populate(jsonObject.CreateReader(), condition);

            return condition;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            throw new NotImplementedException();
        }
    }
}
