/*
 * Sorts software changes by StartTime. The ordering class falls back to this key, descending, when
 * no direction is set.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges
{
    public class SoftwareConfigurationChangesStartTimeOrder : AOrder<SoftwareChanges, DateTime>
    {
        public SoftwareConfigurationChangesStartTimeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<SoftwareChanges, DateTime>> OrderFunc => h => h.StartTime;
    }
}
