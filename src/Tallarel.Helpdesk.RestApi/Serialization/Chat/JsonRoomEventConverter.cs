/*
 * Deserializes a single RoomEvent polymorphically. ReadJson buffers the object, Create maps its
 * "type" to one of nine event classes, and the serializer fills that instance from the buffered
 * JSON. The mapping matches JsonRoomEventArrayConverter, which handles lists of events.
 */
using System;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Chat
{
    public class JsonRoomEventConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matching is by exact type, so a property typed as a concrete event such as
            // MessageEvent is deserialized without this converter.
            return objectType == typeof(Helpdesk.RestModels.Resources.Chat.RoomEvent);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jsonObject = JObject.Load(reader);
            object target = Create(jsonObject);
            serializer.Populate(jsonObject.CreateReader(), target);
            return target;
        }

        /// <summary>
        /// CanWrite keeps its default, so serializing a RoomEvent while this converter is
        /// registered reaches this throw.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        protected virtual object Create(JObject jsonObject)
        {
            // For example, {"type":"UserLeftEvent"} becomes a UserLeftEvent; the match is
            // case-sensitive.
            var type = jsonObject["type"].ToString();
            switch (type)
            {
                case "ManagerChangedEvent":
                    return new ManagerChangedEvent();
                case "MessageEvent":
                    return new MessageEvent();
                case "TitleChangedEvent":
                    return new TitleChangedEvent();
                case "UserAddedEvent":
                    return new UserAddedEvent();
                case "UserLeftEvent":
                    return new UserLeftEvent();
                case "IssueCreatedEvent":
                    return new IssueCreatedEvent();
                case "IssueResolvedEvent":
                    return new IssueResolvedEvent();
                case "IssueClosedEvent":
                    return new IssueClosedEvent();
                case "IssueReopenEvent":
                    return new IssueReopenEvent();
                default:
                    throw new NotSupportedException(type + " is not supported room eventRest type.");
            }
        }
    }
}
