/*
 * Sorts software changes by Severity as a string, so the order is alphabetical and does not follow
 * any ranking of the levels.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges
{
    public class SoftwareConfigurationChangesSeverityOrder : AOrder<SoftwareChanges, string>
    {
        public SoftwareConfigurationChangesSeverityOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<SoftwareChanges, string>> OrderFunc => h => h.Severity;
    }
}
