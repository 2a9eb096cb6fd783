/*
 * Supplies the ProductivityIndex key for sorting summaries. The direction defaults to descending
 * because asc is false when no argument is given, which is how the fallback ordering builds it.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups.Order
{
    public class UserProductivitySummaryProductivityIndexOrder : AOrder<UserProductivitySummary, double>
    {
        public UserProductivitySummaryProductivityIndexOrder(bool asc = false) : base(asc)
        {
        }

        public override Expression<Func<UserProductivitySummary, double>> OrderFunc => x => x.ProductivityIndex;
    }
}
