/*
 * Builds the SLA course report grouped by ticket assignee. Filtered tickets are grouped by
 * assignee id, with -1 for tickets without an assignee, and each selected assignee gets a group
 * even with no tickets, so it still shows as a row. The inherited Process counts each group and
 * routes the -1 group to Additionally.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    using System.Collections.Generic;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using System.Linq;
    using Tallarel.Helpdesk.DomainModel.Reports;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.JsonSerialization;
    using Tallarel.Helpdesk.ServiceLevelAgreements;
    using Tallarel.Helpdesk.Users;
    using Tallarel.nVision.Web.DateAndTime;

    internal class MetricCourseByAssigneeReportBuilder : MetricCourseWithAditionalReportBuilder
    {
        private readonly IUserService _userService;

        public MetricCourseByAssigneeReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones, IUserService userService) : base(
            ticketMetricEventService, jsonObjectSerializer, dateTimeZones)
        {
            _userService = userService;
        }

        public override ReportType ReportType => ReportType.SlaCourseAssignees;

        protected override Dictionary<int, List<MetricCourseDto>> GetMetricsGroups(Parameters parameters)
        {
            var assignedMetricsDtos = GetFilteredTickets(parameters).ToArray();

            // Tickets with a null Assignee fall into key -1, the same key GetAssigneeIds adds when
            // Unassigned is requested, so both paths share one group.
            var grouped = assignedMetricsDtos.GroupBy(dto => dto.Ticket.Assignee?.Id ?? -1)
                                             .ToDictionary(gr => gr.Key, gr => gr.ToList());

            //user need to see all selected assignee at report regardless of whether it done anything or not

            var assigneeIds = GetAssigneeIds(parameters);

            // Only missing ids are added; an existing group keeps its tickets, and a repeated id
            // in the list is skipped by the ContainsKey check.
            foreach (var assigneeId in assigneeIds)
            {
                if (!grouped.ContainsKey(assigneeId))
                {
                    grouped.Add(assigneeId, new List<MetricCourseDto>());
                }
            }

            return grouped;
        }

        protected override IOrderedEnumerable<KeyValuePair<int, List<MetricCourseDto>>> OrderGroups(
            Dictionary<int, List<MetricCourseDto>> allGroups)
        {
            // Sorts -1 after every real id, then the rest ascending; for keys 5, -1, 2 the order
            // is 2, 5, -1.
            return allGroups.OrderBy(gr => gr.Key == -1 ? 1 : 0).ThenBy(gr => gr.Key);
        }

        private IEnumerable<int> GetAssigneeIds(Parameters parameters)
        {
            // With AllAssignees the list is every user whose role is Agent or Admin, ignoring
            // AssigneeIds; otherwise the requested ids are copied into a new list so -1 can be
            // appended.
            var assigneeIds = parameters.AllAssignees
                ? _userService.GetUsers()
                              .Where(u => u.UserRoleHd == UserRoleHd.Agent || u.UserRoleHd == UserRoleHd.Admin)
                              .Select(u => u.Id)
                              .ToList()
                : parameters.AssigneeIds.ToList();

            if (parameters.Unassigned)
                assigneeIds.Add(-1);

            return assigneeIds;
        }
    }
}
