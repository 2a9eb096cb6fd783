/*
 * Decides whether chat message events count as read, using only each event's NotReadByUser list
 * and room membership, so every member not listed there is a reader. The repository is queried
 * only by ConversationStatusExists, which none of the read checks here calls.
 */
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Chat.Services
{
    public sealed class RoomEventReadStatusService : IRoomEventReadStatusService
    {
        /// <summary>
        /// The context is stored instead of the user, so the current user is resolved again on each
        /// IsReadByCurrentUser call.
        /// </summary>
        private readonly IOriginContext _originContext;
        private readonly ILastConversationRepository _lastConversationRepository;

        public RoomEventReadStatusService(IOriginContext originContext,
                                          ILastConversationRepository lastConversationRepository)
        {
            _originContext = originContext;
            _lastConversationRepository = lastConversationRepository;
        }

        public bool ConversationStatusExists(Guid roomId, int userId)
        {
            // Get takes the user id first and the room id second.
            return _lastConversationRepository.Get(userId, roomId) != null;
        }

        public IEnumerable<User> GetUsersWhoReadMessage(MessageEvent e)
        {
            // Readers are members not listed as unread who are enabled, not deleted, and allowed
            // to chat.
            return e.Room.Members.Except(e.NotReadByUser)
                                 .Where(u => u.Enabled && !u.Deleted && u.ChatPermission == Core.Domain.Model.Users.ChatPermission.Full);
        }

        public bool IsReadByCurrentUser(MessageEvent e)
        {
            // CurrentUser is resolved for every unread entry; an empty unread list means read by
            // everyone.
            return e.NotReadByUser.All(u => u.Id != _originContext.CurrentUser().Id);
        }

        public bool IsReadByUser(MessageEvent e, User user)
        {
            // Users are compared by Id, so any User object with a matching Id counts as unread.
            return e.NotReadByUser.All(u => u.Id != user.Id);
        }
    }
}
