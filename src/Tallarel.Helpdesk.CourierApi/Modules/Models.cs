/*
 * Plain property bags for a new chat message, either in a titled room or from a single user;
 * senders use int ids while rooms and messages use Guids.
 */
using System;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    public class ChatRoomWithNewMessage
    {
        public int SenderId { get; set; }
        public Guid RoomId { get; set; }
        public string RoomTitle { get; set; }
        public Guid LastMessageId { get; set; }
        public string ConversationContent { get; set; }
    }

    public class UserWithNewMessage
    {
        public int SenderId { get; set; }
        public Guid LastMessageId { get; set; }
        public string ConversationContent { get; set; }
    }
}
