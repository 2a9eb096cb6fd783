/*
 * Turns a JSON array of chat room events into a List<RoomEvent>. Each element's "type" string is
 * mapped to one of nine concrete event classes whose names equal that string, and
 * JsonArrayConverter populates each from its element. An unknown type throws NotSupportedException
 * with the type in the message and aborts the list.
 */
using System;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Chat
{
    /// <summary>
    /// Reads a list of chat room events.
    /// </summary>
    public class JsonRoomEventArrayConverter : JsonArrayConverter<Helpdesk.RestModels.Resources.Chat.RoomEvent>
    {
        public override bool CanConvert(Type objectType)
        {
            // The exact List<RoomEvent> type is required; an array or IEnumerable of room events
            // is not claimed by this converter.
            return objectType == typeof(System.Collections.Generic.List<Helpdesk.RestModels.Resources.Chat.RoomEvent>);
        }

        protected override object Create(JToken jsonObject)
        {
            // A missing "type" makes the indexer return null, and ToString then throws.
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
