/*
 * Category filter with an added WithCategory flag beside the inherited label.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class TicketAssignmentCategoryFilter : CategoryFilter
    {
        public bool WithCategory { get; set; }
    }
}
