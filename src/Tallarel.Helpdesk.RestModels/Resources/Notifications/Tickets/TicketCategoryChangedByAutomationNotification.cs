/*
 * Builds on TicketNotification for the ticket fields and adds the old and new category, both
 * required. Unlike the by-user variant, it has no origin user.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.RestModels.Resources.Categories;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketCategoryChangedByAutomationNotification : TicketNotification
    {
        [Required]
        public CategoryWithCategoryFolder NewCategory { get; set; }

        [Required]
        public CategoryWithCategoryFolder OldCategory { get; set; }
    }
}
