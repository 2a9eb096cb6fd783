/*
 * Keeps message events whose NotReadByUser list lacks the given user id, so an empty list counts
 * as read. Non-message events never match.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    /// <summary>
    /// This is the complement of MessageNotReadByUserFilter within message events.
    /// </summary>
    public class MessageReadByUserFilter : IFilter<RoomEvent>
    {
        private readonly int _userId;

        public MessageReadByUserFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<RoomEvent, bool>> Filter => 
            (e) => e is MessageEvent && (e as MessageEvent).NotReadByUser.Any(u => u.Id == _userId) == false;
    }
}
