/*
 * Sorts generated alerts by the Importance text, in the direction the flag selects. As a string
 * key it compares alphabetically, not by any numeric rank.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Ordering.AlertsGenerated
{
    public class AlertsGeneratedImportanceOrder : AOrder<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>
    {
        public AlertsGeneratedImportanceOrder(bool asc) : base(asc)
        {
        }
        public override Expression<Func<Tallarel.SecurityDashboard.DomainModel.nVision.AlertsGenerated, string>> OrderFunc =>
            a => a.Importance;
    }
}
