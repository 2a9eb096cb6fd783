/*
 * Carries the same required old and new category as the automation variant, plus an optional
 * origin user that may be null. The ticket display id, subject and deleted flag come from
 * TicketNotification.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.RestModels.Resources.Categories;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Tickets
{
    public class TicketCategoryChangedByUserNotification : TicketNotification
    {
        [Required]
        public CategoryWithCategoryFolder NewCategory { get; set; }

        [Required]
        public CategoryWithCategoryFolder OldCategory { get; set; }

        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }
    }
}
