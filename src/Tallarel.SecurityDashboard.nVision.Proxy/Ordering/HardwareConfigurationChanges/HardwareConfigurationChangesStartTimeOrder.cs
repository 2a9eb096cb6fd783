/*
 * Sorts hardware changes by StartTime. It also serves as the ordering's default, descending, when
 * no column has a direction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.HardwareConfigurationChanges
{
    public class HardwareConfigurationChangesStartTimeOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, DateTime>
    {
        public HardwareConfigurationChangesStartTimeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, DateTime>> OrderFunc =>
            h => h.StartTime;
    }
}
