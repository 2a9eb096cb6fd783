/*
 * Picks a single sort for activity exceptions from two direction settings, checked in a fixed
 * priority.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;

namespace Tallarel.BusinessView.ActivityExceptions.Ordering
{
    public class ActivityExceptionsOrdering : IOrdering<ActivityException>
    {
        public OrderDirection CreationDate { get; set; }
        public OrderDirection Name { get; set; }

        public IOrder<ActivityException> AsOrder()
        {
            // Creation date wins when both are set: CreationDate=Desc with Name=Asc sorts by date
            // descending only.
            if (CreationDate != OrderDirection.None)
            {
                return new CreationDateOrdering(CreationDate == OrderDirection.Asc);
            }

            if (Name != OrderDirection.None)
            {
                return new NameOrder(Name == OrderDirection.Asc);
            }

            // With neither set, the sort falls back to newest first.
            return new CreationDateOrdering(false);

        }
    }
}
