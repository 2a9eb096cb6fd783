using System;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    /// <summary>
    /// Read, read-all, add and remove for dashboard tiles keyed by Guid, with updates of a tile's
    /// position and of its type-specific settings.
    /// </summary>
    public interface IWidgetRepository : IReadingRepository<Guid, Widget>,
        IReadingAllRepository<Guid, Widget>,
        IAddingRepository<Guid, Widget>,
        IUpdatingRepository<Guid, Widget, BaseWidgetUpdater>,
        IRemovingRepository<Guid>
    {
        void Update(WidgetPositionUpdater positionUpdater);
    }
}
