/*
 * Data context contract exposing dashboards as an Entity Framework DbSet.
 */
using System.Data.Entity;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface IDashboardContext
    {
        DbSet<DomainModel.Dashboard.Dashboard> Dashboards { get; set; }
    }
}
