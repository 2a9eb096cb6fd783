/*
 * Guid-keyed label storage assembled from the shared repository interfaces: add, read one or all,
 * update via LabelUpdater, remove.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Categories
{
    public interface ILabelRepository :
        IAddingRepository<Guid, Label>,
        IReadingRepository<Guid, Label>,
        IReadingAllRepository<Guid, Label>,
        IUpdatingRepository<Guid, Label, LabelUpdater>,
        IRemovingRepository<Guid>
    {
    }
}
