/*
 * Sorts software changes by their Application text. The ordering class picks this key only when no
 * other direction is set.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges
{
    public class SoftwareConfigurationChangesApplicationOrder : AOrder<SoftwareChanges, string>
    {
        public SoftwareConfigurationChangesApplicationOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<SoftwareChanges, string>> OrderFunc => h => h.Application;
    }
}
