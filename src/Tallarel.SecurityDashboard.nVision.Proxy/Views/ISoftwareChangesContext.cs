/*
 * Deferred query of software changes filtered by nullable map id and action text.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using System.Linq;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface ISoftwareChangesContext
    {
        IQueryable<SoftwareChanges> GetSoftwareChanges(int? mapId, string action);
    }
}
