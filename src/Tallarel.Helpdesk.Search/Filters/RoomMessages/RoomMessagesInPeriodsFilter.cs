/*
 * Builds a RoomEvent predicate that matches when an event falls within any of the given membership
 * periods. Each period supplies its own expression, and the expressions are OR-combined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.RoomMessages
{
    public class RoomMessagesInPeriodsFilter : IFilter<RoomEvent>
    {
        public readonly IList<ChatUserMemberPeriod> _userInRoomPeriods;
        private readonly Guid _roomId;

        public RoomMessagesInPeriodsFilter(Guid roomId, IList<ChatUserMemberPeriod> userInRoomPeriods)
        {
            _userInRoomPeriods = userInRoomPeriods;
            _roomId = roomId;
        }

        /// <summary>
        /// The expression is rebuilt on every read from the stored list reference. Later changes to
        /// the caller's list therefore show up in the next Filter result.
        /// </summary>
        public Expression<Func<RoomEvent, bool>> Filter => new OrExpressionsAggregator<RoomEvent>(_userInRoomPeriods.Select(p => p.ToExpression()).ToList()).Aggregate();
    }
}
