/*
 * Reads a JSON array of private message search results into a
 * List<PrivateMessageSimpleSearchResult>. It creates a conversation result for type "Message" and
 * a file transfer result for "FileTransferMessage". Any other type throws NotSupportedException
 * naming that type, so one unknown element fails the whole list.
 */
using System;
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Chat
{
    public class JsonPrivateMessageSimpleSearchResultArrayConverter :
        JsonArrayConverter<PrivateMessageSimpleSearchResult>
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(System.Collections.Generic.List<PrivateMessageSimpleSearchResult>);
        }

        protected override object Create(JToken jsonObject)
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
