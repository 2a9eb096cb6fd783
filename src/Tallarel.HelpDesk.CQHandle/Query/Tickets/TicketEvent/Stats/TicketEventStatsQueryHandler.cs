/*
 * Builds the ticket event statistics for the signed-in staff user. HandleQuery first rejects a
 * missing origin or an EndUser. It then counts the events matched by AllUserRelatedFilter for the
 * user, and all events the user may see, narrowing the latter by visibility conditions when the
 * user is an Agent. Next it asks the absence service which absent users the current user replaces.
 * For each of them it counts the events on tickets assigned to them, limited by that absent user's
 * own visibility conditions when they are an Agent. The three results are wrapped into one
 * aggregated model.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.HelpDesk.Domain.Query.Tickets.TicketEvent.Stats;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.HelpDesk.CQHandle.Query.Tickets.TicketEvent.Stats
{
    public class TicketEventStatsQueryHandler : BaseHandler,
                                                IQueryHandler<TicketEventStatsQuery,
                                                    AggregatedTicketEventStatsModel>
    {
        private readonly IOngoingAbsenceService _ongoingAbsenceService;

        private readonly IOriginContext _originContext;

        private readonly ITicketEventRepository _ticketEventRepository;

        private readonly ITicketVisibilityLimitationFilterBuilder _ticketVisibilityLimitationFilterBuilder;

        private readonly IUserService _userService;

        public TicketEventStatsQueryHandler(IOriginContext originContext, ITicketEventRepository ticketEventRepository,
            IUserService userService, IOngoingAbsenceService ongoingAbsenceService,
            ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder)
        {
            _originContext = originContext;
            _ticketEventRepository = ticketEventRepository;
            _userService = userService;
            _ongoingAbsenceService = ongoingAbsenceService;
            _ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
        }

        /// <summary>
        /// Only staff reach this point: a missing origin is rejected as unauthorized and an EndUser
        /// user as forbidden, so every role below is Admin or Agent, or another non-EndUser
        /// role.
        /// </summary>
        public async Task<AggregatedTicketEventStatsModel> HandleQuery(TicketEventStatsQuery query)
        {
            // These two checks must stay first, because every later line reads Origin.User without
            // a null check.
            Require.NotEmpty(_originContext.Origin, () => new UnauthorizedException());
            Require.IsFalse(_originContext.Origin.User.UserRoleHd == UserRoleHd.EndUser, () => new ForbiddenException());

            // The order is handed to the repository query but has no effect on the number
            // CountAsync returns.
            var order = new IdOrder(true);
            var baseTicketEvents = _ticketEventRepository.GetAll();

            // Agents see only events on tickets their visibility conditions allow, so
            // countAll is narrowed for them; other roles count every event.
            if (_originContext.Origin.User.UserRoleHd == UserRoleHd.Agent)
            {
                // The filter is built from the user record that the user service returns for the
                // origin's id, not from the origin's own user object.
                var conditionFilter = _ticketVisibilityLimitationFilterBuilder
                    .BuildFilter(_userService.Get(_originContext.Origin.User.Id));

                var ticketByTicketFilter = new TicketEventByTicketFilter(conditionFilter);
                baseTicketEvents = baseTicketEvents.Where(ticketByTicketFilter.Filter);
            }

            var filters = new[] {new AllUserRelatedFilter(_originContext.Origin.User.Id)};
            // This count comes from a separate repository query, so the agent visibility filter
            // applied to baseTicketEvents does not narrow it.
            var count = await _ticketEventRepository.Get(filters, order).CountAsync();
            var countAll = await baseTicketEvents.CountAsync();

            var resultItems = await GetAssigneesReplacedByMeTicketEventStats();

            return new AggregatedTicketEventStatsModel(
                new ByAssigneeTicketEventStatsModel(count, countAll, resultItems));
        }

        private async Task<IList<AssigneeTicketEventStatsModel>> GetAssigneesReplacedByMeTicketEventStats()
        {
            // Each entry names an absent user whose work the current user covers, and an empty
            // result yields an empty list.
            var absentUsers = _ongoingAbsenceService.GetAbsentUsersReplacedByMe();

            var orderByDate = new IdOrder(true);

            var items = new List<AssigneeTicketEventStatsModel>();
            foreach (var absentUser in absentUsers)
            {
                // An absent user id that the user service cannot resolve is skipped, so the list
                // can be shorter than the absences. With two absences and one unknown id, one
                // entry is returned.
                if (!_userService.TryGetUser(absentUser.AbsentUserId, out var absentAssignee))
                {
                    continue;
                }

                var filters = new[] {new TicketAssigneeIdFilter(absentUser.AbsentUserId)};

                var ticketEvents =
                    _ticketEventRepository.Get(filters, orderByDate);

                // The visibility limit applied is the absent agent's own, not the current
                // user's, so the count matches what that colleague would see.
                if (absentAssignee.UserRoleHd == UserRoleHd.Agent)
                {
                    var conditionFilter = _ticketVisibilityLimitationFilterBuilder.BuildFilter(
                        _userService.Get(absentUser.AbsentUserId));

                    var ticketByTicketFilter = new TicketEventByTicketFilter(conditionFilter);
                    // Ordering by Id keeps the query ordered after Where, and the count that
                    // follows does not depend on it.
                    ticketEvents = ticketEvents.Where(ticketByTicketFilter.Filter).OrderBy(t => t.Id);
                }

                var count = await ticketEvents.CountAsync();
                // Each entry pairs the absent user's REST model with the count of events on
                // tickets assigned to them.
                items.Add(new AssigneeTicketEventStatsModel(absentAssignee.ToRest(), count));
            }

            return items;
        }
    }
}
