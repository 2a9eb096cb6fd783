/*
 * Exposes application groups as an Entity Framework DbSet for querying and change tracking.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Views
{
    public interface IApplicationsGroupsContext
    {
        DbSet<ApplicationGroup> ApplicationGroups { get; set; }
    }
}
