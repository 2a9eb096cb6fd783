/*
 * Groups the current-ticket report by the department of each ticket's related device, with one row
 * per requested department keyed by its id. When the request includes tickets without a
 * department, they are reported in an extra "unassigned" row rather than in any department row.
 */
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
    internal class CurrentTicketByDepartmentReportBuilder : BaseCurrentTicketReportBuilder<Department, ExtendCurrentTicketResult>
    {
        private readonly IDepartmentRepositoryWithDeleted _departmentRepository;

        public CurrentTicketByDepartmentReportBuilder(ITicketContext ticketContext,
            IDepartmentRepositoryWithDeleted departmentRepository,
            IJsonObjectSerializer jsonObjectSerializer,
            IDateTimeProvider dateTimeProvider) : base(ticketContext, jsonObjectSerializer, dateTimeProvider)
        {
            _departmentRepository = departmentRepository;
        }

        public override ReportType ReportType => ReportType.CurrentTicketsDepartments;

        /// <summary>
        /// The flag checked here is NoDepartments, because the base query keeps tickets without a
        /// department only when NoDepartments is set. This row only counts tickets the base query
        /// kept.
        /// </summary>
        protected override void ExtendResult(ExtendCurrentTicketResult result, List<CurrentTicket> tickets, Parameters parameters)
        {
            if (parameters.NoDepartments == false) return;

            result.Additionally.Add(
                PrepareItem(tickets.Where(t => t.DepartmentId == null).ToList(), "unassigned"));
        }

        /// <summary>
        /// A ticket whose DepartmentId is null never equals a department id, so such tickets reach
        /// only the extra row and are left out of the sum and average totals.
        /// </summary>
        protected override System.Func<CurrentTicket, bool> FilterPredicate(Department department) => t => t.DepartmentId == department.Id;

        /// <summary>
        /// Includes deleted departments, ordered with active ones first and then by name.
        /// </summary>
        protected override IEnumerable<Department> GetDataRange(Parameters parameters) => _departmentRepository.GetAllWithDeleted()
            .Where(d => parameters.DepartmentIds.Contains(d.Id))
            .OrderBy(d => d.Deleted).ThenBy(d => d.Name).ToList();

        protected override object PresentIdentifier(Department department) => department.Id;

        /// <summary>
        /// Deleted departments are dropped when they have no tickets; active departments always get
        /// a row, even an empty one.
        /// </summary>
        protected override bool SkipElementBasedOnIdentifierData(IEnumerable<CurrentTicket> filteredTickets, Department department) =>
            department.Deleted && !filteredTickets.Any();
    }
}
