using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.NetworkUsageRanking
{
    /// <summary>
    /// Sorts by the device name with the IP appended, which groups entries first by name and then
    /// by address.
    /// </summary>
    public class NetworkUsageRankingDeviceNameOrder : AOrder<BandwidthConsumer, string>
    {
        public NetworkUsageRankingDeviceNameOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<BandwidthConsumer, string>> OrderFunc => h => h.DeviceName + h.DeviceIp;
    }
}
