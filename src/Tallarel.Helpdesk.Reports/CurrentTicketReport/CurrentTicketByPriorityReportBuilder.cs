/*
 * Builds the current-ticket report broken down by priority, by overriding hooks of
 * BaseCurrentTicketReportBuilder. The base class receives the ticket context, JSON serializer and
 * clock, and this class supplies four hooks: the list of priorities to report on, a per-priority
 * ticket filter, the identifier shown for each row, and a rule for dropping rows. The priority
 * repository is the only dependency kept here, and it is read only when the data range is
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;


namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
   internal class CurrentTicketByPriorityReportBuilder 
      : BaseCurrentTicketReportBuilder<Priority, CurrentTicketResult>
   {
      public CurrentTicketByPriorityReportBuilder(
         ITicketContext ticketContext, IPriorityRepositoryWithDeleted priorityRepository,
         IJsonObjectSerializer jsonObjectSerializer, IDateTimeProvider dateTimeProvider) 
            : base(ticketContext, jsonObjectSerializer, dateTimeProvider)
      {
         _priorityRepository = priorityRepository;
      }

      public override ReportType ReportType
      {
         get { return ReportType.CurrentTicketsPriorities; }
      }

      protected override Func<CurrentTicket, bool> FilterPredicate(Priority priority)
      {
         return t => t.PriorityId == priority.Id;
      }

      protected override IEnumerable<Priority> GetDataRange(Parameters parameters)
      {
         // Deleted priorities are included so tickets that still carry a removed priority are
         // counted. OrderBy on the bool puts active priorities (false) before deleted ones (true),
         // and each group is sorted by Order. ToList runs the query once, so the returned sequence
         // does not go back to the repository when enumerated again.
         return  _priorityRepository.GetAllWithDeleted()
                                    .Where(p => parameters.PriorityIds.Contains(p.Id))
                                    .OrderBy(p => p.Deleted)
                                    .ThenBy(p => p.Order)
                                    .ToList();
      }

      /// <summary>
      /// The priority's Guid Id is boxed into an object and becomes the row's Identifier value.
      /// </summary>
      protected override object PresentIdentifier(Priority priority)
      {
         return priority.Id;
      }

      protected override bool SkipElementBasedOnIdentifierData(
         IEnumerable<CurrentTicket> filteredTickets, Priority priority)
      {
         // Only a deleted priority that has no matching tickets is dropped. A deleted priority
         // that still has tickets is kept, and an active priority is kept even when it has zero
         // tickets.
         return priority.Deleted && !filteredTickets.Any();
      }

      private readonly IPriorityRepositoryWithDeleted _priorityRepository;
   }
}
