/*
 * Deferred query of resource changes filtered by a nullable map id.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using System.Linq;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IResourceChangesContext
    {
        IQueryable<ResourceChanges> GetResourceChanges(int? mapId);
    }
}
