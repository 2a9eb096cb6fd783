/*
 * Builds the course report grouped by the department of each ticket's related device. Tickets with
 * no device or no department fall into key -1, and every department from the repository gets a
 * group even when empty, so all departments show as rows. The inherited Process routes the -1
 * group to Additionally.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    using System.Collections.Generic;
    using System.Linq;
    using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
    using Tallarel.Helpdesk.DomainModel.Reports;
    using Tallarel.Helpdesk.JsonSerialization;
    using Tallarel.Helpdesk.ServiceLevelAgreements;
    using Tallarel.nVision.Web.DateAndTime;

    internal class MetricCourseByDepartmentsReportBuilder : MetricCourseWithAditionalReportBuilder
    {
        private readonly IDepartmentRepository _departmentRepository;

        public MetricCourseByDepartmentsReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones, IDepartmentRepository departmentRepository) :
            base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones)
        {
            _departmentRepository = departmentRepository;
        }

        public override ReportType ReportType => ReportType.SlaCourseDepartments;

        protected override Dictionary<int, List<MetricCourseDto>> GetMetricsGroups(Parameters parameters)
        {
            var metricsDtos = GetFilteredTickets(parameters).ToArray();

            // A null RelatedDevice and a null Department both map to -1, so the two cases cannot
            // be told apart later.
            var grouped = metricsDtos.GroupBy(dto => dto.Ticket.RelatedDevice?.Department?.Id ?? -1)
                                     .ToDictionary(gr => gr.Key, gr => gr.ToList());

            //user need to see all departments at report regardless of whether they are done anything or not

            var departmentIds = _departmentRepository.GetAll().Select(d => d.Id).ToArray();

            foreach (var departmentId in departmentIds)
            {
                if (!grouped.ContainsKey(departmentId))
                {
                    grouped.Add(departmentId, new List<MetricCourseDto>());
                }
            }

            return grouped;
        }

        protected override IOrderedEnumerable<KeyValuePair<int, List<MetricCourseDto>>> OrderGroups(
            Dictionary<int, List<MetricCourseDto>> allGroups)
        {
            // Puts -1 last and the other department ids ascending; for 7, -1, 3 the order is 3, 7,
            // -1.
            return allGroups.OrderBy(gr => gr.Key == -1 ? 1 : 0).ThenBy(gr => gr.Key);
        }
    }
}
