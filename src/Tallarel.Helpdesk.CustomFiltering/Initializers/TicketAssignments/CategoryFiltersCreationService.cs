/*
 * Initializer whose Initialize does nothing, so it creates no filters.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketAssignments
{
    public class CategoryFiltersCreationService : ICustomFilteringInitializer
    {
        public void Initialize()
        {
        }
    }
}
