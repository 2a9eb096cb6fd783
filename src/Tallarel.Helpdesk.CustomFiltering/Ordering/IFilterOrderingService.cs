/*
 * Takes filters in any order and returns them as an indexable list in the implementation's order.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Ordering
{
    using System.Collections.Generic;

    using Filter = DomainModel.CustomFiltering.Filter;

    public interface IFilterOrderingService
    {
        IList<Filter> OrderFilters(IEnumerable<Filter> filters);
    }
}
