using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.HardwareConfigurationChanges
{
    public class HardwareConfigurationChangesDeviceNameAndAddressOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, string>
    {
        public HardwareConfigurationChangesDeviceNameAndAddressOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, string>> OrderFunc =>
            h => h.DeviceName + h.DeviceIp;
    }
}
