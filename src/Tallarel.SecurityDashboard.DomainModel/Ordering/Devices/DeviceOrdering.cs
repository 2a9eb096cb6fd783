/*
 * Turns the requested DisplayName direction into a DeviceDisplayNameOrder, so an order is always
 * returned. None and Asc sort ascending, and any other value sorts descending.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DomainModel.Ordering.Devices
{
    public class DeviceOrdering : IOrdering<Device>
    {
        public OrderDirection DisplayName { get; set; }

        public IOrder<Device> AsOrder()
        {
            return DisplayName != OrderDirection.None 
                ? new DeviceDisplayNameOrder(DisplayName == OrderDirection.Asc)
                : new DeviceDisplayNameOrder();
        }
    }
}
