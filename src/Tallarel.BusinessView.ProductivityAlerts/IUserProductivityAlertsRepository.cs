using System;
using Tallarel.BusinessView.DomainModel.ProductivityAlerts;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.ProductivityAlerts
{
    /// <summary>
    /// The productivity reports sent to the users.
    /// </summary>
    public interface IUserProductivityAlertsRepository :
        IAddingRepository<Guid, UserProductivityAlert>,
        IReadingRepository<Guid, UserProductivityAlert>,
        IReadingAllRepository<Guid, UserProductivityAlert>
    {
    }
}
