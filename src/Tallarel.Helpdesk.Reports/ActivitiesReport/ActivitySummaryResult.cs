/*
 * Result shape for an activity summary report: one item per identifier with created and closed
 * ticket counts, email and web source counts, and internal, public and total comment counts. Every
 * property carries [Required] for DataAnnotations validation. Identifier is an object, so rows can
 * be keyed by any type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    public class ActivitySummaryItem
    {
        [Required]
        public TotalTicketItem CreatedTickets { get; set; }

        [Required]
        public object Identifier { get; set; }

        [Required]
        public SourceTicketItem SourceTickets { get; set; }

        [Required]
        public TicketCommentItem TicketComments { get; set; }
    }

    public class ActivitySummaryResult : IReportResult
    {
        [Required]
        public List<ActivitySummaryItem> Items { get; set; }
    }

    public class SourceTicketItem
    {
        [Required]
        public double Email { get; set; }

        [Required]
        public double Web { get; set; }
    }

    public class TicketCommentItem
    {
        [Required]
        public double Internal { get; set; }

        [Required]
        public double Public { get; set; }

        /// <summary>
        /// Stored as its own value; nothing here derives it from Internal and Public.
        /// </summary>
        [Required]
        public double Total { get; set; }
    }

    public class TotalTicketItem
    {
        [Required]
        public double Closed { get; set; }

        [Required]
        public double Created { get; set; }
    }
}
