/*
 * Builds the ticket filter that decides which tickets a user may see. Admins, and users whose
 * settings are in All mode, get every ticket. Otherwise the user's own limitation filter is
 * combined with filters for the users they stand in for during ongoing absences, following
 * replacements transitively. Standing in for an admin or an All-mode agent widens the result to
 * all tickets.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.TicketVisibilityConditions.Filters;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketVisibilityConditions {
	public class TicketVisibilityLimitationFilterBuilder : ITicketVisibilityLimitationFilterBuilder {
		private readonly ILocalUserGroupRepository _localUserGroupRepository;
		private readonly IOngoingAbsenceService _ongoingAbsenceService;
		private readonly IUserService _userService;

		public TicketVisibilityLimitationFilterBuilder(IUserService userService, IOngoingAbsenceService ongoingAbsenceService, ILocalUserGroupRepository localUserGroupRepository) {
			_userService = userService;
			_ongoingAbsenceService = ongoingAbsenceService;
			_localUserGroupRepository = localUserGroupRepository;
		}

		public IFilter<Ticket> BuildFilter(User currentUser) {
			if (currentUser.UserRoleHd == UserRoleHd.Admin)
				return new AllTicketsFilter();
			// The user is reloaded by id, so the checks below use the settings of the user
			// returned by the service rather than the passed-in object.
			currentUser = _userService.Get(currentUser.Id);
			if (currentUser.TicketVisibilitySettings == null)
				return new StatusFilter(new TicketStatus[0], true);
			if (currentUser.TicketVisibilitySettings.Mode == TicketVisibilityMode.All) {
				return new AllTicketsFilter();
			}
			var primaryFilter = new TicketVisibilityLimitationFilter(currentUser, _userService, _localUserGroupRepository);

			var replacedUsers = _ongoingAbsenceService.GetDirectlyReplacedUsersByUser(currentUser).ToList();
			// With no replacements, the single filter is returned without wrapping.
			if (!replacedUsers.Any()) return primaryFilter;
			var allFilters = new List<IFilter<Ticket>> { primaryFilter };

			// The walk is breadth-first: if A replaces B and B replaces C, the filters for A, B
			// and C are aggregated.
			var usersToProceed = new Queue<OngoingAbsence>(replacedUsers);
			while (usersToProceed.Any()) {
				var absence = usersToProceed.Dequeue();
				// Absences without ticket access are dropped, and the users that absent user
				// replaces are not followed from here.
				if (!absence.AccessToAbsentUserTickets) continue;
				var replacedUser = _userService.Get(absence.AbsentUserId);

				// Returning here discards the filters gathered so far.
				if (replacedUser.UserRoleHd == UserRoleHd.Admin ||
				    (replacedUser.UserRoleHd == UserRoleHd.Agent && replacedUser.TicketVisibilitySettings?.Mode == TicketVisibilityMode.All)) {
					return new AllTicketsFilter();
				}
				allFilters.Add(new TicketVisibilityLimitationFilter(replacedUser, _userService, _localUserGroupRepository));

				foreach (var newReplacedUser in _ongoingAbsenceService.GetDirectlyReplacedUsersByUser(replacedUser)) {
					usersToProceed.Enqueue(newReplacedUser);
				}
			}
			return new AggregatedUserTicketsFilter(allFilters);
		}
	}
}
