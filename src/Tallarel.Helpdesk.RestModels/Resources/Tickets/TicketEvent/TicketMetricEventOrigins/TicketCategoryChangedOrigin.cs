/*
 * Metric event origin recording a category change as Required old and new values. The alias pins
 * these to the Categories Category type, not the CategoryWithCategoryFolder type that the ticket
 * event uses.
 */
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    using Category = Tallarel.Helpdesk.RestModels.Resources.Categories.Category;

    public class TicketCategoryChangedOrigin : TicketMetricEventOrigin
    {
        [Required]
        public Category NewCategory { get; set; }
        [Required]
        public Category OldCategory { get; set; }
    }
}
