/*
 * Builds the closed-tickets report with one row per selected department by filling the hooks of
 * BaseClosedTicketReportBuilder. The rows come from GetDataRange and tickets match a row on
 * DepartmentId. When Parameters.NoDepartments is set, ExtendResult adds an extra "unassigned" item
 * for tickets without a department. IncludeAverage is off.
 */
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;
using System.Linq;
using Department = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Department;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicketByDepartmentReportBuilder : BaseClosedTicketReportBuilder<Department, ExtendClosedTicketResult>
	{
		#region Fields

		private readonly IDepartmentRepositoryWithDeleted _departmentRepository;

		#endregion

		#region Constructors

		public ClosedTicketByDepartmentReportBuilder(ITicketContext ticketContext,
													 IDepartmentRepositoryWithDeleted departmentRepository,
													 IJsonObjectSerializer jsonObjectSerializer,
													 DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
		{
			_departmentRepository = departmentRepository;
		}

		#endregion

		#region Properties

		public override ReportType ReportType => ReportType.ClosedTicketsDepartments;
		protected override bool IncludeAverage => false;

		#endregion

		#region Methods

		/// <summary>
		/// Returns at once unless tickets without a department were requested. Otherwise it groups
		/// the status-change events of those tickets by ticket id. It builds one item with
		/// PrepareItem and appends it to Additionally.
		/// </summary>
		protected override void ExtendResult(ExtendClosedTicketResult result, List<ClosedTicket> closedTickets, Parameters parameters)
		{
			if (!parameters.NoDepartments)
			{
				return;
			}

			// Tickets with a null DepartmentId are the only ones that no department row can match.
			var unassigned = closedTickets.Where(t => !t.DepartmentId.HasValue).ToList();
			Guid[] ticketsIds = unassigned.Select(t => t.TicketId).ToArray();
			List<IGrouping<Guid, TicketStatusChangedEvent>> by = _ticketContext.TicketEvents
				.OfType<TicketStatusChangedEvent>()
				.Where(e => ticketsIds.Contains(e.Ticket.Id))
				.GroupBy(e => e.Ticket.Id, e => e)
				.ToList();

			var noDepElem = PrepareItem(by, unassigned, "unassigned");
			result.Additionally.Add(noDepElem);
		}

		protected override Func<ClosedTicket, bool> FilterPredicate(Department department, Parameters parameters)
		{
			// Comparing an int? with an int gives false when DepartmentId is null, so tickets
			// without a department stay out of every department row.
			return t => t.DepartmentId == department.Id;
		}

		protected override IEnumerable<Department> GetDataRange(Parameters parameters)
		{
			// Deleted departments are included but sorted after active ones, then by name.
			return _departmentRepository.GetAllWithDeleted()
									   .Where(d => parameters.DepartmentIds.Contains(d.Id))
									   .OrderBy(d => d.Deleted)
									   .ThenBy(d => d.Name)
									   .ToList();
		}

		protected override object PresentIdentifier(Department department, Parameters parameters)
		{
			return department.Id;
		}

		protected override bool SkipElementBasedOnIdentifierData(List<ClosedTicket> tickets, Department department)
		{
			// Deleted departments appear only when at least one ticket matched them.
			return department.Deleted && tickets.Any() == false;
		}

		#endregion
	}
}
