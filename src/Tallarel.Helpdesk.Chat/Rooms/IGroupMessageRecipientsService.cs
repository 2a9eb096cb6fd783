/*
 * Removes one user from a room event's message recipients and returns a bool.
 */
using System;
using Tallarel.Helpdesk.Chat.Services;

namespace Tallarel.Helpdesk.Chat.Rooms
{
    public interface IGroupMessageRecipientsService
    {
        bool RemoveUserFromMessageRecipients(Guid roomEventId, int userId);
    }
}
