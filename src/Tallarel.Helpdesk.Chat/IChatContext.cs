/*
 * Exposes the chat entity sets for conversation statuses, favorite contacts, private messages,
 * room events and rooms as Entity Framework IDbSet properties.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;

namespace Tallarel.Helpdesk.Chat
{
    public interface IChatContext
    {
        IDbSet<ConversationStatus> ConversationStatuses { get; }
        IDbSet<FavoriteContact> FavoriteContacts { get; }
        IDbSet<PrivateMessage> PrivateMessages { get; }
        IDbSet<RoomEvent> RoomEvents { get; }
        IDbSet<Room> Rooms { get; }
    }
}
