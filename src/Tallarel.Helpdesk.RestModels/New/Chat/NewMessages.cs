/*
 * Request bodies for posting a private message, creating a chat room and posting a room message.
 * The Id fields are ignored by JSON, so only code can set them, never the request body.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestModels.New.Chat
{
    public class NewPrivateMessage
    {
        [JsonIgnore]
        public int Id { get; set; }

        public string Content { get; set; }

        public List<string> Attachments { get; set; }
    }

    public class NewRoom
    {
        public IEnumerable<int> MembersToAdd { get; set; }

        public string Title { get; set; }
    }

    public class NewRoomMessage
    {
        [JsonIgnore]
        public Guid Id { get; set; }

        public string Content { get; set; }

        public List<string> Attachments { get; set; }
    }
}
