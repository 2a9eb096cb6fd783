/*
 * Chooses one sort order for application grid rows by checking Name, then TimeOfActivity, then
 * CategoryName, taking the first column whose direction is not None and ignoring the rest.
 */
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters
{
    public class ApplicationGridViewModelOrdering : IOrdering<ApplicationGridModel>
    {
        public OrderDirection CategoryName { get; set; }

        public OrderDirection Name { get; set; }

        public OrderDirection TimeOfActivity { get; set; }

        public IOrder<ApplicationGridModel> AsOrder()
        {
            if (Name != OrderDirection.None)
            {
                return new ApplicationGridView.NameOrder(Name == OrderDirection.Asc);
            }

            if (TimeOfActivity != OrderDirection.None)
            {
                return new ApplicationGridView.TimeOfActivityOrder(TimeOfActivity == OrderDirection.Asc);
            }

            if (CategoryName != OrderDirection.None)
            {
                return new ApplicationGridView.CategoryNameOrder(CategoryName == OrderDirection.Asc);
            }

            // The fallback sorts by time of activity with true, the flag an Asc setting passes,
            // unlike the group-view ordering, whose fallback passes false.
            return new ApplicationGridView.TimeOfActivityOrder(true);
        }
    }
}
