/*
 * Deferred query of hardware changes filtered by a nullable map id and category ids.
 */
using Tallarel.SecurityDashboard.DomainModel.nVision;
using System.Linq;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IHardwareChangesContext
    {
        IQueryable<HardwareChanges> GetHardwareChanges(int? mapId, int[] categoryIds);
    }
}
