/*
 * Groups closed-ticket metric rows by the id of each ticket's assignee and overrides the grouping
 * and ordering steps of the base builder. Tickets with no assignee share the key -1. After
 * grouping, every requested assignee without tickets gets an empty group, so the report still
 * shows a row for them. The requested ids are either all Agent and Admin users (when AllAssignees
 * is set) or the explicit AssigneeIds, plus -1 when Unassigned is set.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    internal class MetricsInClosedTicketsByAssigneesReportBuilder : MetricsInClosedTicketsWithAditionalReportBuilder
    {
        /// <summary>
        /// Read only in GetAssigneIds, and only when AllAssignees is set.
        /// </summary>
        private readonly IUserService _userService;

        public MetricsInClosedTicketsByAssigneesReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService, IMetricRepository metricRepository, IUserService userService) :
            base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository)
        {
            _userService = userService;
        }

        public override ReportType ReportType => ReportType.SlaInClosedTicketsAssignees;

        protected override Dictionary<int, List<MetricsInClosedTicketsReportDto>> GetMetricsGroups(Parameters parameters)
        {
            // The null-conditional plus -1 fallback gives unassigned tickets a shared key; tickets
            // assigned to 5, 5 and nobody become {5: two rows, -1: one row}. Assignees outside the
            // requested set are not removed here.
            var groupedTickets = GetFilteredTickets(parameters)
                .ToArray()
                .GroupBy(dto => dto.Ticket.Assignee?.Id ?? -1)
                .ToDictionary(gr => gr.Key, gr => gr.ToList());

            var assigneIds = GetAssigneIds(parameters);
            // Only absent keys are added, so groups that already hold tickets are kept, and a
            // duplicate id in the list cannot make Add throw. With requested ids [3, 5] and groups
            // {5}, key 3 gets an empty list.
            foreach (var assigneeId in assigneIds)
            {
                if (!groupedTickets.ContainsKey(assigneeId))
                {
                    groupedTickets.Add(assigneeId, new List<MetricsInClosedTicketsReportDto>());
                }
            }
            return groupedTickets;
        }

        /// <summary>
        /// Sorting on 0/1 first and then on the id means keys {7, -1, 2} come out as 2, 7, -1.
        /// </summary>
        protected override IOrderedEnumerable<KeyValuePair<int, List<MetricsInClosedTicketsReportDto>>> OrderGroups(
            Dictionary<int, List<MetricsInClosedTicketsReportDto>> allGroups)
        {
            // put the unassigned item as last
            return allGroups
                .OrderBy(gr => gr.Key == -1 ? 1 : 0)
                .ThenBy(gr => gr.Key);
        }

        private IEnumerable<int> GetAssigneIds(Parameters parameters)
        {
            // With AllAssignees set, only users whose role is Agent or Admin get an empty
            // row. Other users appear only if they own filtered tickets.
            var assigneIds = parameters.AllAssignees
                ? _userService.GetUsers()
                    .Where(u => u.UserRoleHd == UserRoleHd.Agent || u.UserRoleHd == UserRoleHd.Admin)
                    .Select(u => u.Id)
                    .ToList()
                : parameters.AssigneeIds.ToList();

            // ToList above built a new list, so adding -1 does not change parameters.AssigneeIds;
            // a -1 already in that list is harmless because of the ContainsKey check.
            if (parameters.Unassigned)
            {
                assigneIds.Add(-1);
            }

            return assigneIds;
        }
    }
}
