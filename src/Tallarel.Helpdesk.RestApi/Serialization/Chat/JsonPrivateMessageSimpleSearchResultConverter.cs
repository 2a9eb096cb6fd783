/*
 * Deserializes one PrivateMessageSimpleSearchResult by reading its "type", creating the matching
 * concrete result and filling it from the JSON. It uses the same mapping as the array converter,
 * but it derives straight from JsonConverter, so ReadJson is written out here.
 */
using System;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Chat
{
    public class JsonPrivateMessageSimpleSearchResultConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(PrivateMessageSimpleSearchResult);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Buffering the object lets Create read "type" first, and Populate then replays the
            // same properties from a fresh reader.
            JObject jsonObject = JObject.Load(reader);
            object target = Create(jsonObject);
            serializer.Populate(jsonObject.CreateReader(), target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Virtual, so a subclass can change the mapping while keeping ReadJson.
        /// </summary>
        protected virtual object Create(JObject jsonObject)
        {
            var type = jsonObject["type"].ToString();
            switch (type)
            {
                case "Message":
                    return new ConversationMessageSimpleSearchResult();
                case "FileTransferMessage":
                    return new FileTransferSimpleSearchResult();
                default:
                    throw new NotSupportedException(type + " is not supported message simple search result type.");
            }
        }
    }
}
