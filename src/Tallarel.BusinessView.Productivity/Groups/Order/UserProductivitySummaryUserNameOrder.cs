/*
 * Order definition that sorts productivity summaries by the user's full name, with the direction
 * set by the asc flag given to AOrder.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups.Order
{
    public class UserProductivitySummaryUserNameOrder : AOrder<UserProductivitySummary, string>
    {
        public UserProductivitySummaryUserNameOrder(bool asc) : base(asc)
        {
        }

        public override Expression<Func<UserProductivitySummary, string>> OrderFunc => (x) => x.User.FullName;
    }
}
