/*
 * Custom Filter storage combining the shared filtering and Guid-keyed read-all interfaces, with no
 * members of its own.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Filters
{
    using System;
    using Tallarel.Helpdesk.DomainModel.CustomFiltering;
    using Tallarel.nVision.Web.DomainCore.Repository;

    public interface IUserFilterRepository :
        IFilteringRepository<Filter>,
        IReadingAllRepository<Guid, Filter>
    {
    }
}
