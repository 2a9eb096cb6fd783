/*
 * Sorts generated alerts by the Status text. The constructor flag chooses the direction, and the
 * key is given as an expression for the query side to apply.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated
{
    public class AlertsGeneratedStatusOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>
    {
        public AlertsGeneratedStatusOrder(bool asc) : base(asc)
        {
        }
        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>> OrderFunc =>
            a => a.Status;
    }
}
