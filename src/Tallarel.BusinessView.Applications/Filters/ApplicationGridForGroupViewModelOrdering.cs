/*
 * Picks one sort order for group-view application grid rows from four per-column direction
 * settings. Columns are checked in a fixed priority (Name, TimeOfActivity, CategoryName, then
 * ActivityException), and the first one not set to None wins. Later settings are ignored, so only
 * a single column sorts the result.
 */
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters
{
    public class ApplicationGridForGroupViewModelOrdering : IOrdering<ApplicationGridForGroupViewModel>
    {
        public OrderDirection ActivityException { get; set; }

        public OrderDirection CategoryName { get; set; }

        public OrderDirection Name { get; set; }

        public OrderDirection TimeOfActivity { get; set; }

        public IOrder<ApplicationGridForGroupViewModel> AsOrder()
        {
            if (Name != OrderDirection.None)
            {
                return new ApplicationGridByGroupViewModel.NameOrder(Name == OrderDirection.Asc);
            }

            if (TimeOfActivity != OrderDirection.None)
            {
                return new ApplicationGridByGroupViewModel.TimeOfActivityOrder(TimeOfActivity == OrderDirection.Asc);
            }

            if (CategoryName != OrderDirection.None)
            {
                return new ApplicationGridByGroupViewModel.CategoryNameOrder(CategoryName == OrderDirection.Asc);
            }

            if (ActivityException != OrderDirection.None)
            {
                return new ApplicationGridByGroupViewModel.ActivityExceptionOrder(ActivityException == OrderDirection.Asc);
            }

            // With no column set, time of activity is used with false, the same flag a Desc
            // setting would pass.
            return new ApplicationGridByGroupViewModel.TimeOfActivityOrder(false);
        }
    }
}
