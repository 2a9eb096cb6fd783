/*
 * Dashboard data context that also exposes the Entity Framework set of shared-dashboard sessions.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface IDashboardAuthenticationContext : IDashboardContext
    {
        DbSet<SharedDashboardSession> SharedDashboardSessions { get; set; }
    }
}
