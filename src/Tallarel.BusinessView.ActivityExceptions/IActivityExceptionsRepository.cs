/*
 * Combines the generic adding, reading, read-all, filtered-and-ordered reading and range-removing
 * repository contracts for activity exceptions keyed by Guid, and adds a delete by id.
 */
using System;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.ActivityExceptions
{
    public interface IActivityExceptionsRepository :
        IAddingRepository<Guid, ActivityException>,
        IReadingRepository<Guid, ActivityException>,
        IReadingAllRepository<Guid, ActivityException>,
        IReadingWithFiltersAndOrderingRepository<Guid, ActivityException>,
        IRemovingRangeRepository<Guid, ActivityException>
    {
        void Delete(Guid id);
    }
}
