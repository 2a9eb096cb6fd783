/*
 * Maps a requested Name direction to a DashboardNameOrder. None falls back to ascending, Asc gives
 * ascending, and any other value gives descending.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
namespace Tallarel.SecurityDashboard.DomainModel.Ordering.Dashboards
{
    public class DashboardOrdering : IOrdering<Dashboard.Dashboard>
    {
        public OrderDirection Name { get; set; }

        public IOrder<Dashboard.Dashboard> AsOrder()
        {
            return Name != OrderDirection.None 
                ? new DashboardNameOrder(Name == OrderDirection.Asc)
                : new DashboardNameOrder();
        }
    }
}
