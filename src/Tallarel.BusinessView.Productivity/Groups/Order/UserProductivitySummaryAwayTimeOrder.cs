/*
 * Supplies the away-time key for sorting UserProductivitySummary rows, and passes the ascending or
 * descending choice to the AOrder base class.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups.Order
{
    public class UserProductivitySummaryAwayTimeOrder : AOrder<UserProductivitySummary, int>
    {
        public UserProductivitySummaryAwayTimeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<UserProductivitySummary, int>> OrderFunc => x => x.AwayTime;
    }
}
