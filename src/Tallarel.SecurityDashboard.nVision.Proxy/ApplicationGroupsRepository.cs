/*
 * Exposes application groups from the injected context as a query sorted by Id, so callers can add
 * filtering before it runs.
 */
using System.Linq;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using Tallarel.SecurityDashboard.nVision.Proxy.Views;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    public class ApplicationGroupsRepository : IApplicationGroupRepository
    {
        private readonly IApplicationsGroupsContext _applicationsGroupsContext;

        public ApplicationGroupsRepository(IApplicationsGroupsContext applicationsGroupsContext)
        {
            _applicationsGroupsContext = applicationsGroupsContext;
        }
        public IQueryable<ApplicationGroup> GetAll()
        {
            // Sorting by Id keeps results in a repeatable order, which any Skip or Take applied by
            // callers relies on.
            return _applicationsGroupsContext.ApplicationGroups.OrderBy(a => a.Id);
        }
    }
}
