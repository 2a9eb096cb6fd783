/*
 * Answers read-status questions about room messages: whether a given user or the current user read
 * one, who read it, and whether a conversation status exists for a room and user.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Chat.Services
{
    public interface IRoomEventReadStatusService
    {
        bool ConversationStatusExists(System.Guid roomId, int userId);

        bool IsReadByUser(MessageEvent e, User user);

        bool IsReadByCurrentUser(MessageEvent e);

        IEnumerable<User> GetUsersWhoReadMessage(MessageEvent e);
    }
}
