/*
 * Matches message events that the given user has not yet read, but only when a room conversation
 * status exists. Otherwise it places no restriction.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class MessageNotReadByConnectProAdminFilter : IFilter<DomainModel.Chat.RoomEvent>
    {
        private readonly int _userId;
        private readonly bool _roomConversationStatusExists;

        public MessageNotReadByConnectProAdminFilter(int userId, bool roomConversationStatusExists)
        {
            _userId = userId;
            _roomConversationStatusExists = roomConversationStatusExists;
        }

        public Expression<Func<DomainModel.Chat.RoomEvent, bool>> Filter
        {
            get
            {
                // Unlike the read counterpart, which then matches nothing, this filter lets every
                // event through when there is no status, whether it is a message or not.
                if (_roomConversationStatusExists)
                    return e => e is MessageEvent && (e as MessageEvent).NotReadByUser.Any(u => u.Id == _userId);
                else
                    return e => true;
            }
        }
    }
}
