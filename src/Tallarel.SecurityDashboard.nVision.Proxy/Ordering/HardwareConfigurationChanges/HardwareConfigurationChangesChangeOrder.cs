/*
 * Sorts hardware configuration changes by the Change text, with the direction set by the
 * constructor flag. HardwareConfigurationChangesOrdering picks it first when Change has a
 * direction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.HardwareConfigurationChanges
{
    public class HardwareConfigurationChangesChangeOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, string>
    {
        public HardwareConfigurationChangesChangeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, string>> OrderFunc =>
            h => h.Change;
    }
}
