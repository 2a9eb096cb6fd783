/*
 * Sorts software changes by their Action text. The ordering class picks this key when its Change
 * direction is set, passing true only for Asc.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.SoftwareConfigurationChanges
{
    public class SoftwareConfigurationChangesActionOrder : AOrder<SoftwareChanges, string>
    {
        public SoftwareConfigurationChangesActionOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<SoftwareChanges, string>> OrderFunc => h => h.Action;
    }
}
