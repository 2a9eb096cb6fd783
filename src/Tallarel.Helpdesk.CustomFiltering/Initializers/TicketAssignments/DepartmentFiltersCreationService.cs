/*
 * Initializer whose Initialize does nothing, so it creates no filters.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketAssignments
{
    public class DepartmentFiltersCreationService : ICustomFilteringInitializer
    {
        public void Initialize()
        {
        }
    }
}
