/*
 * Remote calls that tell users about new and read messages. Private ones go to one user id; a new
 * room message goes to a set of user ids along with the room title.
 */
using System;
using System.Collections.Generic;
using Tallarel.Core.App.Wcf;
using Tallarel.Core.App.Wcf.Services;

namespace Tallarel.Helpdesk.Chat.Remote
{
    public interface INotifyMessageRemoteModule
    {
        void NotifyMessageRead(int userId, Guid messageId);
        void NotifyNewMessage(int userId, int senderId, Guid messageId, string messageType, string conversationContent);
        void NotifyNewRoomMessage(IEnumerable<int> userIds, int senderId, string roomTitle, Guid roomId, Guid messageId, string conversationContent);
        void NotifyRoomMessageRead(int userId, Guid roomId, Guid messageId);
    }
}
