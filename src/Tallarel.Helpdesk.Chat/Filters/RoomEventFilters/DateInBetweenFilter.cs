/*
 * Builds one room-event predicate that accepts an event when the expression of any of the given
 * member periods accepts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;
using LinqKit;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class DateInBetweenFilter : IFilter<RoomEvent>
    {
        private readonly IEnumerable<ChatUserMemberPeriod> _periods;

        public DateInBetweenFilter(IEnumerable<ChatUserMemberPeriod> periods)
        {
            _periods = periods;
        }

        public Expression<Func<RoomEvent, bool>> Filter
        {
            get
            {
                var predicate = PredicateBuilder.New<RoomEvent>();

                // The period sequence is enumerated twice, here and below. With no periods the
                // filter accepts every event instead of building an empty OR.
                if (_periods.Select(p => p.ToExpression()).Any())
                {
                    // Each period's expression is ORed onto the LinqKit starter, so periods p1 and
                    // p2 give p1 OR p2.
                    return _periods
                        .Select(p => p.ToExpression())
                        .Aggregate(
                            predicate,
                            (current, next) => current.Or(next)

                        );
                }

                return (e) => true;
            }
        }
    }
}
