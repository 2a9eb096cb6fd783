/*
 * Builds a single-row summary of current helpdesk tickets. Process reads the filter parameters
 * from the report's request JSON, queries non-deleted, non-closed tickets from the ticket context
 * without change tracking, and applies the filters. It projects each match into a small
 * CurrentTicket record and materialises the list once. Counts by status, assignee and first
 * reaction, plus two age averages in minutes, are then computed in memory against the instant
 * captured at the start of the call.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
   /// <summary>
   /// Unlike the per-priority builder, this one produces a single summary item rather than one row
   /// per element of a data range.
   /// </summary>
   internal class CurrentTicketSummaryReportBuilder : IReportBuilder
   {
      /// <summary>
      /// The three dependencies are kept for every Process call; apart from _currentDate, the
      /// instance carries no per-call state.
      /// </summary>
      public CurrentTicketSummaryReportBuilder(
         ITicketContext ticketContext, IJsonObjectSerializer jsonObjectSerializer,
         IDateTimeProvider dateTimeProvider)
      {
         _ticketContext = ticketContext;
         _jsonObjectSerializer = jsonObjectSerializer;
         _dateTimeProvider = dateTimeProvider;
      }

      public ReportType ReportType
      {
         get { return ReportType.CurrentTicketsSummary; }
      }

      public IReportResult Process(Report report)
      {
         // Besides the id lists, Parameters holds two flags: Unassigned admits tickets with no
         // assignee, and NoDepartments admits tickets whose related device or its department is
         // missing.
         var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);
         // The time is read once so that both averages use the same instant. The builder holds
         // this value in a field, which makes one instance unsafe for concurrent Process calls.
         _currentDate = _dateTimeProvider.UtcNow();

         // Tickets that are deleted, closed or carry a migration event are left out before any
         // count is taken. Each remaining ticket must also pass all four filters: assignee,
         // priority, category and department.
         var notClosedTickets = 
            (from t in _ticketContext.Tickets.AsNoTracking()
               where !t.Deleted
               where t.Status != TicketStatus.Closed
               select t)
                        .Where(t => t.Assignee != null 
                           ? parameters.AssigneeIds.Contains(t.Assignee.Id) 
                           : parameters.Unassigned)
                        .Where(t => parameters.PriorityIds.Contains(t.Priority.Id))
                        .Where(t => parameters.CategoryIds.Contains(t.Category.Id))
                        .Where(t => t.RelatedDevice != null && t.RelatedDevice.Department != null 
                           ? parameters.DepartmentIds.Contains(t.RelatedDevice.Department.Id) 
                           : parameters.NoDepartments)
                        .Where(t => !t.Events.OfType<TicketMigratedEvent>().Any() )
                        .Select(t => new CurrentTicket {
                           // HasFirstReaction is true only when some comment has IsInternal
                           // explicitly false and a non-null user whose helpdesk role is not
                           // EndUser. A comment with IsInternal null, or one written by an end
                           // user, never counts as a reaction.
                           Status = t.Status,
                           CreationDate = t.CreationDate,
                           HasFirstReaction = t.Events
                           .OfType<TicketCommentAddedEvent>()
                           .Any(c => c.IsInternal.HasValue && !c.IsInternal.Value 
                              && c.User != null && c.User.UserRoleHd != UserRoleHd.EndUser),
                           AssigneeId = t.Assignee != null ? (int?) t.Assignee.Id : null,
                           PriorityId = t.Priority.Id,
                           CategoryId = t.Category.Id,
                           DepartmentId = t.RelatedDevice != null && t.RelatedDevice.Department != null 
                              ? (int?)t.RelatedDevice.Department.Id 
                              : null
                        }).ToList();

         // The result always holds a single item with the identifier "sum". Every total is taken
         // from the same in-memory list, so the counts agree with one another.
         var result = new CurrentTicketSummaryResult
         {
            Items =
            {
               new CurrentTicketSummaryItem
               {
                  // WithAssignee plus WithoutAssignee, and WithFirstReaction plus
                  // WithoutFirstReaction, each add up to the NotClosedTickets total, because every
                  // pair splits the same list on one boolean test.
                  Identifier = "sum",
                  NotClosedTickets = new TicketItem { Total = notClosedTickets.Count },
                  StatusTickets = new TicketDetailItem
                  {
                     New = new TicketItem { Total = notClosedTickets.Count(t => t.Status == TicketStatus.New) },
                     Open = new TicketItem { Total = notClosedTickets.Count(t => t.Status == TicketStatus.Open) },
                     InApproval = new TicketItem { Total = notClosedTickets.Count(t => t.Status == TicketStatus.InApproval) },
                     Solved = new TicketItem { Total = notClosedTickets.Count(t => t.Status == TicketStatus.Solved) },
                     WaitingForResponse = new TicketItem { Total = notClosedTickets.Count(t => t.Status == TicketStatus.WaitingForResponse) },
                     Suspended = new TicketItem { Total = notClosedTickets.Count(t => t.Status == TicketStatus.Suspended) },
                  },
                  TicketAssignees = new TicketAssigneeItem
                  {
                     WithAssignee = new TicketItem { Total = notClosedTickets.Count(t => t.AssigneeId.HasValue) },
                     WithoutAssignee = new TicketItem { Total = notClosedTickets.Count(t => !t.AssigneeId.HasValue) },
                  },
                  TicketReactionTimes = new TicketReactionTimeItem
                  {
                     WithFirstReaction = new TicketItem { Total = notClosedTickets.Count(t => t.HasFirstReaction) },
                     WithoutFirstReaction = new TicketItem { Total = notClosedTickets.Count(t => !t.HasFirstReaction) },
                  },
               
                  WithoutReactionAverage = new AverageTicketItem
                  {
                     Average = notClosedTickets.Where(t => !t.HasFirstReaction).IfNotNull(
                        list => list.Any() ? list.Average(t => (_currentDate - t.CreationDate).TotalMinutes) : 0, 0)
                  },
                  CreationTimeAverage = new AverageTicketItem
                  {
                     Average = notClosedTickets.IfNotNull(
                        list => list.Any() ? list.Average(t => (_currentDate - t.CreationDate).TotalMinutes) : 0, 0)
                  },
               }
            }
         };

         // Each average is ticket age in minutes measured against _currentDate. For example, two
         // unreacted tickets created 30 and 90 minutes earlier give a WithoutReactionAverage of
         // 60. An empty sequence yields 0 because Enumerable.Average would throw on it.
         return result;
      }

      private readonly IDateTimeProvider _dateTimeProvider;
      private readonly IJsonObjectSerializer _jsonObjectSerializer;
      private readonly ITicketContext _ticketContext;
      /// <summary>
      /// Written at the start of each Process call and read by the average lambdas, so its value is
      /// meaningful only during and after that call.
      /// </summary>
      private DateTime _currentDate; 
   }
}
