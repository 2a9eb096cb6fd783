/*
 * Turns a set of per-column sort directions into one IOrder for UserProductivitySummary lists.
 * Each property holds a direction, and AsOrder picks the first column whose direction is not None.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Productivity.Groups.Order;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups
{
    public class UserProductivitySummaryOrdering : IOrdering<UserProductivitySummary>
    {
        public OrderDirection AwayTime { get; set; }

        public OrderDirection ProductiveTime { get; set; }

        public OrderDirection ProductivityIndex { get; set; }

        public OrderDirection TotalTime { get; set; }

        public OrderDirection UserName { get; set; }

        public OrderDirection WorkTime { get; set; }

        /// <summary>
        /// Only one column ever drives the sort. The checks run in a fixed order that differs from
        /// the property order: AwayTime, ProductivityIndex, ProductiveTime, TotalTime, UserName,
        /// then WorkTime. For example, if both WorkTime and AwayTime are Asc, the list is sorted by
        /// away time ascending.
        /// </summary>
        public IOrder<UserProductivitySummary> AsOrder()
        {
            if (AwayTime != OrderDirection.None)
            {
                return new UserProductivitySummaryAwayTimeOrder(AwayTime == OrderDirection.Asc);
            }

            if (ProductivityIndex != OrderDirection.None)
            {
                return new UserProductivitySummaryProductivityIndexOrder(ProductivityIndex == OrderDirection.Asc);
            }

            if (ProductiveTime != OrderDirection.None)
            {
                return new UserProductivitySummaryProductivityTimeOrder(ProductiveTime == OrderDirection.Asc);
            }

            if (TotalTime != OrderDirection.None)
            {
                // TotalTime is sorted through the TotalWorkTime order, so it sorts by the
                // summary's TotalWorkTime value.
                return new UserProductivitySummaryTotalWorkTimeOrder(TotalTime == OrderDirection.Asc);
            }

            if (UserName != OrderDirection.None)
            {
                return new UserProductivitySummaryUserNameOrder(UserName == OrderDirection.Asc);
            }

            if (WorkTime != OrderDirection.None)
            {
                return new UserProductivitySummaryWorkTimeOrder(WorkTime == OrderDirection.Asc);
            }

            // If every direction is None, the list falls back to productivity index, descending.
            return new UserProductivitySummaryProductivityIndexOrder();
        }
    }
}
