using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Application.Chat
{
    /// <summary>
    /// One entry of a user's last conversations, as the conversation presenters read it.
    /// </summary>
    public abstract class Conversation
    {
        public DateTime LastEventDate { get; set; }

        public bool IsActive { get; set; }
    }

    /// <summary>
    /// A private conversation with one interlocutor.
    /// </summary>
    public class PrivateConversation : Conversation
    {
        public bool HasUnreadMessages { get; set; }

        public User Interlocutor { get; set; }
    }

    /// <summary>
    /// A conversation in a room.
    /// </summary>
    public class RoomConversation : Conversation
    {
        public bool HasUnreadEvents { get; set; }

        public Guid RoomId { get; set; }

        public string Title { get; set; }

        public IEnumerable<User> Members { get; set; }
    }
}
