/*
 * Picks a single sort for group application rows from four direction settings.
 */
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters.Group
{
    public class UnifiedApplicationsInGroupOrdering : IOrdering<UnifiedApplicationsForGroup>
    {
        public OrderDirection ActivityException { get; set; }
        public OrderDirection CategoryName { get; set; }
        public OrderDirection Name { get; set; }
        public OrderDirection TimeOfActivity { get; set; }

        /// <summary>
        /// Only the first setting that is not None counts, checked in the order Name,
        /// TimeOfActivity, ActivityException, CategoryName; the rest are ignored. For example, Name
        /// = Desc together with CategoryName = Asc sorts by name descending alone. When all four
        /// are None it falls back to time of use descending.
        /// </summary>
        public IOrder<UnifiedApplicationsForGroup> AsOrder()
        {
            if (Name != OrderDirection.None)
            {
                return new NameInGroupOrdering(Name == OrderDirection.Asc);
            }
            if (TimeOfActivity != OrderDirection.None)
            {
                return new TimeOfActivityInGroupOrdering(TimeOfActivity == OrderDirection.Asc);
            }
            if (ActivityException != OrderDirection.None)
            {
                return new ActivityExceptionInGroupOrdering(ActivityException == OrderDirection.Asc);
            }
            if (CategoryName != OrderDirection.None)
            {
                return new CategoryNameInGroupOrdering(CategoryName == OrderDirection.Asc);
            }
            return new TimeOfActivityInGroupOrdering(false);
        }
    }
}
