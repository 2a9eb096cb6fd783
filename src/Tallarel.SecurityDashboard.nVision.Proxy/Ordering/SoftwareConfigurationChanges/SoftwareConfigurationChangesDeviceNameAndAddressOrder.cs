using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges
{
    public class SoftwareConfigurationChangesDeviceNameAndAddressOrder : AOrder<SoftwareChanges, string>
    {
        public SoftwareConfigurationChangesDeviceNameAndAddressOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<SoftwareChanges, string>> OrderFunc => h => h.DeviceName + h.DeviceIp;
    }
}
