using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated
{
    public class AlertsGeneratedDeviceNameAddressOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>
    {
        public AlertsGeneratedDeviceNameAddressOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>> OrderFunc =>
            a => a.Device.DisplayName + a.Device.IpAddress;
    }
}
