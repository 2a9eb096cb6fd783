/*
 * Groups the current-ticket report by assignee, with one row per requested user keyed by user id
 * and an optional row for tickets with no assignee. Users come from a list that includes deleted
 * ones, ordered with active users first and then by full name.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DateAndTime;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
    internal class CurrentTicketByAssigneeReportBuilder : BaseCurrentTicketReportBuilder<User, ExtendCurrentTicketResult>
    {
        private readonly IUserService _userService;

        public CurrentTicketByAssigneeReportBuilder(ITicketContext ticketContext,
            IUserService userService,
            IJsonObjectSerializer jsonObjectSerializer,
            IDateTimeProvider dateTimeProvider) : base(ticketContext, jsonObjectSerializer, dateTimeProvider)
        {
            _userService = userService;
        }

        public override ReportType ReportType => ReportType.CurrentTicketsAssignees;

        protected override void ExtendResult(ExtendCurrentTicketResult result, List<CurrentTicket> tickets, Parameters parameters)
        {
            // The unassigned row is added only when the request asked for it, because only then
            // does the base query keep tickets without an assignee; those tickets match no user
            // row, so they are also missing from the sum and average totals.
            if (parameters.Unassigned == false) return;

            result.Additionally.Add(
                PrepareItem(tickets.Where(t => t.AssigneeId == null).ToList(), "unassigned"));
        }

        protected override System.Func<CurrentTicket, bool> FilterPredicate(User user) => t => t.AssigneeId == user.Id;

        protected override IEnumerable<User> GetDataRange(Parameters parameters) => _userService.GetUsersWithDeleted()
            .Where(u => parameters.AssigneeIds.Contains(u.Id))
            .OrderBy(u => u.Deleted).ThenBy(u => u.FullName).ToList();

        protected override object PresentIdentifier(User user) => user.Id;

        /// <summary>
        /// Deleted users and end users get a row only while they still hold tickets; active users
        /// of other roles are shown even with none.
        /// </summary>
        protected override bool SkipElementBasedOnIdentifierData(IEnumerable<CurrentTicket> filteredTickets, User user) =>
            (user.Deleted || user.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser) && !filteredTickets.Any();
    }
}
