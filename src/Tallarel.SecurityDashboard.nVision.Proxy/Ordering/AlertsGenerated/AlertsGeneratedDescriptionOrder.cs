/*
 * Sorts generated alerts by their Description text, ascending or descending per the constructor
 * flag. The key is an expression tree, so a query provider can translate it.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated
{
    public class AlertsGeneratedDescriptionOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>
    {
        public AlertsGeneratedDescriptionOrder(bool asc) : base(asc)
        {
        }
        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>> OrderFunc =>
            a => a.Description;
    }
}
