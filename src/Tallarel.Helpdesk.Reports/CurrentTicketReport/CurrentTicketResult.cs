/*
 * Holds the result of a current-ticket report: one CurrentTicketItem per reported element in
 * Items, plus a separate Total list, with each item carrying counts and averages for its
 * Identifier.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
   public class CurrentTicketResult : IReportResult
   {
      public CurrentTicketResult()
      {
         // Both lists start empty rather than null, so code filling the result can add to them
         // without creating them first.
         Items = new List<CurrentTicketItem>();
         Total = new List<CurrentTicketItem>();
      }

      public List<CurrentTicketItem> Items { get; set; }

      public List<CurrentTicketItem> Total { get; set; }
   }

   public class CurrentTicketItem
   {
      public CurrentTicketItem()
      {
         // Only NotClosedTickets is created here, starting at 0; the other sub-objects stay null
         // until they are assigned.
         NotClosedTickets = new TicketItem{ Total = 0 };
      }

      public AverageTicketItem CreationTimeAverage { get; set; }
      public object Identifier { get; set; }
      public TicketItem NotClosedTickets { get; set; }
      public TicketDetailItem StatusTickets { get; set; }
      public TicketItem WithoutReaction { get; set; }
      public AverageTicketItem WithoutReactionAverage { get; set; }
   }

   public class AverageTicketItem
   {
      public double Average { get; set; }
   }
}
