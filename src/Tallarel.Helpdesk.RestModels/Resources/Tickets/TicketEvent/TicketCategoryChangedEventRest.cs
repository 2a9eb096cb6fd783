/*
 * REST form of a category change on a ticket. Its constructor fixes Type to CategoryChanged, which
 * ToBaseRest checks against the domain event. It holds the old and new categories and an approval
 * path template, and none of these is marked Required.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Categories;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketCategoryChangedEventRest : TicketEventRest
    {
        public TicketCategoryChangedEventRest() : base(TicketEventType.CategoryChanged)
        {
        }

        public CategoryWithCategoryFolder NewCategory { get; set; }
        public CategoryWithCategoryFolder OldCategory { get; set; }
        public string ApprovalPathTemplate { get; set; }
    }
}
