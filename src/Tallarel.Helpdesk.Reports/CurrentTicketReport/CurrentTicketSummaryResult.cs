/*
 * Holds a summary variant of the current-ticket result, with assignee and first-reaction splits in
 * place of the per-item WithoutReaction count.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
   public class CurrentTicketSummaryResult : IReportResult
   {
      public CurrentTicketSummaryResult()
      {
         // Items starts as an empty list so that entries can be appended directly.
         Items = new List<CurrentTicketSummaryItem>();
      }

      public List<CurrentTicketSummaryItem> Items { get; set; }
   }

   /// <summary>
   /// This class has no constructor, so unlike CurrentTicketItem, every property here, including
   /// NotClosedTickets, is null until it is assigned.
   /// </summary>
   public class CurrentTicketSummaryItem
   {
      public AverageTicketItem CreationTimeAverage { get; set; }
      public object Identifier { get; set; }
      public TicketItem NotClosedTickets { get; set; }
      public TicketDetailItem StatusTickets { get; set; }
      public TicketAssigneeItem TicketAssignees { get; set; }
      public TicketReactionTimeItem TicketReactionTimes { get; set; }
      public AverageTicketItem WithoutReactionAverage { get; set; }
   }

   public class TicketAssigneeItem
   {
      public TicketItem WithAssignee { get; set; }
      public TicketItem WithoutAssignee { get; set; }
   }

   public class TicketReactionTimeItem
   {
      public TicketItem WithFirstReaction { get; set; }
      public TicketItem WithoutFirstReaction { get; set; }
   }
}
