/*
 * Holds the dashboard name text used by DashboardTextSearchFilter.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Filters.Dashboards
{
    public class DashboardTextSearchSpecification
    {
        public string Name { get; set; }
    }
}
