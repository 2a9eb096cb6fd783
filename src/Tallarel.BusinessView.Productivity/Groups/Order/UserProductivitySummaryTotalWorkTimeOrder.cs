/*
 * Supplies the TotalWorkTime key for sorting UserProductivitySummary rows, and passes the caller's
 * ascending or descending choice through to the AOrder base class.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups.Order
{
    public class UserProductivitySummaryTotalWorkTimeOrder : AOrder<UserProductivitySummary, int>
    {
        public UserProductivitySummaryTotalWorkTimeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<UserProductivitySummary, int>> OrderFunc => x => x.TotalWorkTime;
    }
}
