/*
 * Builds the closed-tickets report with one row per selected assignee by filling the hooks of
 * BaseClosedTicketReportBuilder. GetDataRange picks the users, FilterPredicate matches tickets to
 * a user, and SkipElementBasedOnIdentifierData drops deleted users without tickets. When
 * Parameters.Unassigned is set, ExtendResult adds one extra item for tickets with no assignee.
 * IncludeAverage is off.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicketByAssigneeReportBuilder : BaseClosedTicketReportBuilder<User, ExtendClosedTicketResult>
	{
		#region Fields

		private readonly IUserService _userService;

		#endregion

		#region Constructors

		public ClosedTicketByAssigneeReportBuilder(ITicketContext ticketContext,
												   IUserService userService,
												   IJsonObjectSerializer jsonObjectSerializer,
												   DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
		{
			_userService = userService;
		}

		#endregion

		#region Properties

		public override ReportType ReportType => ReportType.ClosedTicketsAssignees;
		protected override bool IncludeAverage => false;

		#endregion

		#region Methods

		/// <summary>
		/// Returns at once unless unassigned tickets were requested. Otherwise it loads every
		/// status-change event of the tickets without an assignee, grouped by ticket id. It hands
		/// the groups and those tickets to PrepareItem under the identifier "unassigned". The item
		/// goes into Additionally, not Items, so it stays apart from the user rows.
		/// </summary>
		protected override void ExtendResult(ExtendClosedTicketResult result, List<ClosedTicket> closedTickets, Parameters parameters)
		{
			if (!parameters.Unassigned)
			{
				return;
			}

			var unString = "unassigned";
			var unassigned = closedTickets.Where(t => t.Assignee == null).ToList();
			Guid[] ticketsIds = unassigned.Select(t => t.TicketId).ToArray();
			List<IGrouping<Guid, TicketStatusChangedEvent>> by = _ticketContext.TicketEvents
				.OfType<TicketStatusChangedEvent>()
				.Where(e => ticketsIds.Contains(e.Ticket.Id))
				.GroupBy(e => e.Ticket.Id, e => e)
				.ToList();

			var unassignedItem = PrepareItem(by, unassigned, unString);
			result.Additionally.Add(unassignedItem);
		}

		protected override Func<ClosedTicket, bool> FilterPredicate(User user, Parameters parameters)
		{
			// The null check keeps tickets without an assignee out of every user row, so they can
			// only appear in the unassigned extra item.
			return t => null != t.Assignee && t.Assignee.Id.Equals(user.Id);
		}

		protected override IEnumerable<User> GetDataRange(Parameters parameters)
		{
			// Deleted users are included, so closed tickets of former staff still get a row. End
			// users are excluded even if their id was requested. Active users sort before deleted
			// ones because false orders before true, then by full name.
			return _userService.GetUsersWithDeleted()
							.Where(
								u =>
									u.UserRoleHd != UserRoleHd.EndUser &&
									parameters.AssigneeIds.Contains(u.Id))
							.OrderBy(u => u.Deleted)
							.ThenBy(x => x.FullName)
							.ToList();
		}

		protected override object PresentIdentifier(User user, Parameters parameters)
		{
			return user.Id;
		}

		protected override bool SkipElementBasedOnIdentifierData(List<ClosedTicket> tickets, User user)
		{
			// A deleted user stays in the report as long as at least one ticket matched it.
			return user.Deleted && !tickets.Any();
		}

		#endregion
	}
}
