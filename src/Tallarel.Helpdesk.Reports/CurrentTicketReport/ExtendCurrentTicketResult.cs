/*
 * Extends the current-ticket result with an extra list of items, and defines the per-status
 * breakdown and the single-number count type used by the report items.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.CurrentTicketReport
{
   public class ExtendCurrentTicketResult : CurrentTicketResult
   {
      public ExtendCurrentTicketResult()
      {
         // The base constructor runs first, so Items, Total and Additionally all start as empty
         // lists.
         Additionally = new List<CurrentTicketItem>();
      }

      public List<CurrentTicketItem> Additionally { get; set; }
   }

   public class TicketDetailItem
   {
      public TicketItem New { get; set; }
      public TicketItem Open { get; set; }
      public TicketItem WaitingForResponse { get; set; }
      public TicketItem InApproval { get; set; }
      public TicketItem Suspended { get; set; }
      public TicketItem Solved { get; set; }
   }

   /// <summary>
   /// Total is a double, so the same type can hold whole ticket counts or computed values.
   /// </summary>
   public class TicketItem
   {
      public double Total { get; set; }
   }
}
