/*
 * Builds the closed-ticket metrics report grouped by department, where a ticket's department is
 * taken from its related device. GetMetricsGroups returns the filtered tickets keyed by department
 * id, and OrderGroups sorts those groups for output.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    internal class MetricsInClosedTicketsByDepartmentsReportBuilder : MetricsInClosedTicketsWithAditionalReportBuilder
    {
        private readonly IDepartmentRepository _departmentRepository;

        public MetricsInClosedTicketsByDepartmentsReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService,
            IMetricRepository metricRepository,
            IDepartmentRepository departmentRepository) :
            base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository)
        {
            _departmentRepository = departmentRepository;
        }

        public override ReportType ReportType => ReportType.SlaInClosedTicketsDepartments;

        protected override Dictionary<int, List<MetricsInClosedTicketsReportDto>> GetMetricsGroups(Parameters parameters)
        {
            // A ticket with no related device, or whose device has no department, falls into the
            // -1 group. ToArray runs the filtered query once before grouping in memory.
            var groupedTickets = GetFilteredTickets(parameters)
                .ToArray()
                .GroupBy(dto => dto.Ticket.RelatedDevice?.Department?.Id ?? -1)
                .ToDictionary(gr => gr.Key, gr => gr.ToList());

            // Every department gets a row, even with no tickets. The -1 group is present only if
            // some ticket lacks a department.
            var departmentIds = _departmentRepository.GetAll().Select(d => d.Id).ToArray();
            foreach (var departmentId in departmentIds)
            {
                // The ContainsKey check keeps Add from throwing for a department that already
                // holds tickets, and also skips any id repeated by GetAll.
                if (!groupedTickets.ContainsKey(departmentId))
                {
                    groupedTickets.Add(departmentId, new List<MetricsInClosedTicketsReportDto>());
                }
            }

            return groupedTickets;
        }

        /// <summary>
        /// The first key is 1 only for -1, so keys {-1, 7, 3} come out as 3, 7, -1.
        /// </summary>
        protected override IOrderedEnumerable<KeyValuePair<int, List<MetricsInClosedTicketsReportDto>>> OrderGroups(Dictionary<int, List<MetricsInClosedTicketsReportDto>> allGroups)
        {
            // put the item without department as last
            return allGroups
                .OrderBy(gr => gr.Key == -1 ? 1 : 0)
                .ThenBy(gr => gr.Key);
        }
    }
}
