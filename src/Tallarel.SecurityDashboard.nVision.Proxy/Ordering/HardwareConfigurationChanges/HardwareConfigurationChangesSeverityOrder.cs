/*
 * Sorts hardware changes by the Severity string, in the direction the constructor flag selects.
 * The string compares as text rather than by rank.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.HardwareConfigurationChanges
{
    public class HardwareConfigurationChangesSeverityOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, string>
    {
        public HardwareConfigurationChangesSeverityOrder(bool asc) : base(asc)
        {
        }
        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.HardwareChanges, string>> OrderFunc =>
            h => h.Severity;
    }
}
