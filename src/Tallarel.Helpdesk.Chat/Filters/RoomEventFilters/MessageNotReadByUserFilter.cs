/*
 * Keeps only message events whose NotReadByUser list contains the given user id. Events of any
 * other type never match, whatever the user.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class MessageNotReadByUserFilter : IFilter<DomainModel.Chat.RoomEvent>
    {
        private readonly int _userId;

        public MessageNotReadByUserFilter(int userId)
        {
            _userId = userId;
        }

        /// <summary>
        /// The type test comes first, so the cast is reached only for MessageEvent.
        /// </summary>
        public Expression<Func<DomainModel.Chat.RoomEvent, bool>> Filter => (e) =>
            e is MessageEvent && (e as MessageEvent).NotReadByUser.Any(u => u.Id == _userId);
    }
}
