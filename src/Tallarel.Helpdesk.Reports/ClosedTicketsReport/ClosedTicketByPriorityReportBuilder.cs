/*
 * Groups closed tickets into one row per selected priority. The overrides give the base builder
 * the priorities to report on, the test that puts a ticket under a priority, the row key, and the
 * rule for dropping rows. GetDataRange picks the selected priorities, deleted ones included.
 * FilterPredicate matches tickets by PriorityId.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	/// <summary>
	/// Builds the closed-ticket report with one row per selected priority.
	/// </summary>
	internal class ClosedTicketByPriorityReportBuilder : BaseClosedTicketReportBuilder<Priority, ClosedTicketResult>
	{
		#region Fields

		/// <summary>
		/// Read only by GetDataRange, which needs deleted priorities as well as active ones.
		/// </summary>
		private readonly IPriorityRepositoryWithDeleted _priorityRepository;

		#endregion

		#region Constructors

		public ClosedTicketByPriorityReportBuilder(ITicketContext ticketContext,
													 IPriorityRepositoryWithDeleted priorityRepository,
													 IJsonObjectSerializer jsonObjectSerializer,
													 DateTimeZones dateTimeZones) : base(ticketContext, jsonObjectSerializer, dateTimeZones)
		{
			_priorityRepository = priorityRepository;
		}

		#endregion

		#region Properties

		public override ReportType ReportType => ReportType.ClosedTicketsPriorities;
		/// <summary>
		/// The daily, weekly and monthly builders return true here; this report returns false.
		/// </summary>
		protected override bool IncludeAverage => false;

		#endregion

		#region Methods

		/// <summary>
		/// A ticket falls only into the row whose Id equals its PriorityId.
		/// </summary>
		protected override Func<ClosedTicket, bool> FilterPredicate(Priority priority, Parameters parameters) => t => t.PriorityId == priority.Id;

		protected override IEnumerable<Priority> GetDataRange(Parameters parameters)
		{
			// Deleted priorities sort last; the rest keep their configured Order.
			return _priorityRepository.GetAllWithDeleted()
									  .Where(p => parameters.PriorityIds.Contains(p.Id))
									  .OrderBy(p => p.Deleted)
									  .ThenBy(p => p.Order)
									  .ToList();
		}

		/// <summary>
		/// The row key is the priority's Id, not its name.
		/// </summary>
		protected override object PresentIdentifier(Priority priority, Parameters parameters)
		{
			return priority.Id;
		}

		protected override bool SkipElementBasedOnIdentifierData(List<ClosedTicket> tickets, Priority priority)
		{
			// A deleted priority with no closed tickets in the range gets no row.
			return priority.Deleted && tickets.Any() == false;
		}

		#endregion
	}
}
