/*
 * Turns per-column sort directions into a single sort object for three row shapes: activity
 * summaries, group rows and usage rows with exception details. Each of the three methods checks
 * the columns in a fixed priority and returns an order for the first that is not None, so only one
 * column drives the sort. Asc maps to ascending, and any other non-None value maps to descending.
 * When no column applies, each method falls back to ascending time of activity.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters
{
    /// <summary>
    /// Holds only the four directions; each call builds a new order object from their current
    /// values, so changing a property affects later calls only.
    /// </summary>
    public class UnifiedApplicationUsageDailyOrdering : IOrdering<UnifiedApplicationActivitySummary>
    {
        public OrderDirection Name { get; set; }
        public OrderDirection TimeOfActivity { get; set; }
        public OrderDirection CategoryName { get; set; }
        public OrderDirection ActivityException { get; set; }

        /// <summary>
        /// Priority is Name, then TimeOfActivity, then CategoryName; ActivityException is ignored
        /// here, and with all None the result sorts by time of activity ascending.
        /// </summary>
        public IOrder<UnifiedApplicationActivitySummary> AsOrder()
        {

            // Example: Name None, TimeOfActivity Desc and CategoryName Asc skip this branch and
            // return a descending time-of-activity order; CategoryName is never consulted.
            if (Name != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.NameOrder(Name == OrderDirection.Asc);
            }
            else if (TimeOfActivity != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.TimeOfActivityOrder(TimeOfActivity == OrderDirection.Asc);
            }
            else if (CategoryName != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.CategoryNameOrder(CategoryName == OrderDirection.Asc);
            }

            return new UnifiedApplicationUsageDailyFilters.TimeOfActivityOrder(true);
        }
        /// <summary>
        /// Uses the same priority and fallback as AsOrder, but builds orders for group rows from
        /// the Group namespace; ActivityException is not read here either.
        /// </summary>
        public IOrder<UnifiedApplicationUsageGroupDaily> GetOrder()
        {
            if (Name != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.Group.NameOrder(Name == OrderDirection.Asc);
            }
            else if (TimeOfActivity != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.Group.TimeOfActivityOrder(TimeOfActivity == OrderDirection.Asc);
            }
            else if (CategoryName != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.Group.CategoryNameOrder(CategoryName == OrderDirection.Asc);
            }

            return new UnifiedApplicationUsageDailyFilters.Group.TimeOfActivityOrder(true);
        }
        /// <summary>
        /// The only method that honours ActivityException, and only when Name, TimeOfActivity and
        /// CategoryName are all None.
        /// </summary>
        public IOrder<UnifiedApplicationUsageWithExceptionsDetails> GetUnifiedApplicationUsageOrder()
        {
            // Builds orders from the User namespace for usage rows with exception details; the
            // first three branches mirror the priority of AsOrder.
            if (Name != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.User.NameOrder(Name == OrderDirection.Asc);
            }
            else if (TimeOfActivity != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.User.TimeOfActivityOrder(TimeOfActivity == OrderDirection.Asc);
            }
            else if (CategoryName != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.User.CategoryNameOrder(CategoryName == OrderDirection.Asc);
            }
            else if (ActivityException != OrderDirection.None)
            {
                return new UnifiedApplicationUsageDailyFilters.User.ActivityExceptionOrder(ActivityException == OrderDirection.Asc);
            }

            return new UnifiedApplicationUsageDailyFilters.User.TimeOfActivityOrder(true);
        }
    }
}
