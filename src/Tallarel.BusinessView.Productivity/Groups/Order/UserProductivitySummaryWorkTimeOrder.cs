/*
 * Order definition that sorts productivity summaries by their ActivityTime value, with the
 * direction set by the asc flag given to AOrder.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups.Order
{
    public class UserProductivitySummaryWorkTimeOrder : AOrder<UserProductivitySummary, int>
    {
        public UserProductivitySummaryWorkTimeOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<UserProductivitySummary, int>> OrderFunc => (x) => x.ActivityTime;
    }
}
