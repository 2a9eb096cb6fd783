/*
 * Orders devices by DisplayName. The constructor flag, ascending by default, goes to the AOrder
 * base, and OrderFunc supplies the sort key.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.DomainModel.Ordering.Devices
{
    public class DeviceDisplayNameOrder : AOrder<Device, string>
    {
        public DeviceDisplayNameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Device, string>> OrderFunc { get { return d => d.DisplayName; } }
    }
}
