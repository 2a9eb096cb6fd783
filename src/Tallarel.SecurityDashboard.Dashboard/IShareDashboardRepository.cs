/*
 * Finds a dashboard by its share-link string and changes its sharing with a nullable enable flag
 * and a password.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public interface IShareDashboardRepository
    {
        DomainModel.Dashboard.Dashboard Get(string link);

        void ShareDashboard(DomainModel.Dashboard.Dashboard dashboard, bool? enable, string password);
    }
}
