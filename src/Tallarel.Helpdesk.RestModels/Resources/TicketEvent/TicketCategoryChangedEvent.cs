/*
 * Category change event storing the old and new category names rather than ids.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketCategoryChangedEvent : TicketEvent
    {
        public string NewCategoryName { get; set; }
        public string OldCategoryName { get; set; }
    }
}
