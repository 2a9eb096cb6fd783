/*
 * Sorts generated alerts by StartTime. AlertsGeneratedOrdering also uses it, descending and so
 * newest first, as its default when no column direction is set.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated
{
    public class AlertsGeneratedStartTimeOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, DateTime>
    {
        public AlertsGeneratedStartTimeOrder(bool asc) : base(asc)
        {
        }
        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, DateTime>> OrderFunc =>
            a => a.StartTime;
    }
}
