/*
 * Orders dashboards by Name. It passes the ascending flag, true by default, to the AOrder base and
 * supplies Name as the sort key through OrderFunc.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using System;
using System.Linq.Expressions;

namespace Tallarel.SecurityDashboard.DomainModel.Ordering.Dashboards
{
    public class DashboardNameOrder : AOrder<Dashboard.Dashboard, string>
    {
        public DashboardNameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Dashboard.Dashboard, string>> OrderFunc { get { return d => d.Name; } }
    }
}
