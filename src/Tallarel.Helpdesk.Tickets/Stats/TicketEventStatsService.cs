/*
 * Counts ticket events: all of them, those assigned to the caller, those in each FromOptions
 * window, and those of each event type. GetStats first requires a web origin and a caller whose
 * role is not EndUser, then builds a nested dictionary in which each entry makes its own
 * repository call through the private helpers. The assignee and time-window helpers describe their
 * filter with a TicketEventSpecification and fetch with an IdOrder; the type grouping fetches
 * every event unfiltered.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Tickets.Stats
{
    public class TicketEventStatsService: ITicketEventStatsService
    {
        private readonly IOriginContext _originContext;
        private readonly IUserService _userService;

        private readonly ITicketEventRepository _ticketEventRepository;

        public TicketEventStatsService(ITicketEventRepository ticketEventRepository, IOriginContext originContext, IUserService userService)
        {
            _ticketEventRepository = ticketEventRepository;
            _originContext = originContext;
            _userService = userService;
        }


        public IDictionary<string, object> GetStats()
        {
            // Rejects a missing or non-web origin with InvalidOriginTypeException; the null check
            // comes first so that Origin.Type is never read on a null origin.
            Require.IsTrue(_originContext.Origin != null && _originContext.Origin.Type == OriginType.Web, () => new InvalidOriginTypeException());

            // Loads the calling user and throws ForbiddenException when their role is EndUser.
            Require.IsFalse(_userService.Get(_originContext.Origin.UserId.Value).UserRole == UserRole.EndUser, () => new ForbiddenException());

            var originId = _originContext.Origin.UserId.Value;

            // Shape: "assignee" holds "all" and "me" counts, "from" maps each FromOptions value to
            // a count, and "type" maps each TicketEventType to the number of events of that type.
            return new Dictionary<string, object>
            {
                {
                    "assignee",
                    new Dictionary<string, int>
                    {
                        {"all", _ticketEventRepository.Get(null, new IdOrder()).Count()},
                        {"me", GetTicketEventsAssignedTo(originId).Count()}
                    }
                },
                {
                    "from",
                    new Dictionary<FromOptions, int>
                    {
                        {FromOptions.LastWeek, GetEventsFrom(FromOptions.LastWeek).Count() },
                        {FromOptions.LastMonth, GetEventsFrom(FromOptions.LastMonth).Count() },
                        {FromOptions.LastYear, GetEventsFrom(FromOptions.LastYear).Count() }
                    }
                },
                {
                    "type",
                    GetEventsGroupByType().ToDictionary(ticketStatsKey => ticketStatsKey.Key, ticketStatsValue => ticketStatsValue.Count())
                }
            };
        }

        /// <summary>
        /// Filters events by the given assignee id through the specification's filter list.
        /// </summary>
        private IQueryable<TicketEvent> GetTicketEventsAssignedTo(int userId)
        {
            var specification = new TicketEventSpecification()
            {
                AssigneeId = userId
            };
            var tickets = _ticketEventRepository.Get(specification.AsEnumerableFilters(), new IdOrder());
            return tickets;
        }

        /// <summary>
        /// Same pattern as the assignee query, but sets the From window on the specification
        /// instead.
        /// </summary>
        private IQueryable<TicketEvent> GetEventsFrom(FromOptions from)
        {
            var specification = new TicketEventSpecification()
            {
                From = from
            };
            var tickets = _ticketEventRepository.Get(specification.AsEnumerableFilters(), new IdOrder());
            return tickets;
        }

        /// <summary>
        /// Passes no filter, so every event the repository returns is grouped by its Type; GetStats
        /// turns each group into a count.
        /// </summary>
        private IQueryable<IGrouping<TicketEventType, TicketEvent>> GetEventsGroupByType()
        {
            return _ticketEventRepository.Get(null, new IdOrder()).GroupBy(ticketEvent => ticketEvent.Type);
        }
    }
}
