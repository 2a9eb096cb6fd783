/*
 * Builds a single sort order for per-user application usage rows. Each AOrder subclass supplies a
 * key expression and passes its ascending flag to the base class, and the ordering class reads two
 * direction settings and returns one of those subclasses.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UserUnifiedApplicationUsage
{
    public class TimeOfActivityOrder : AOrder<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, int?>
    {
        public TimeOfActivityOrder(bool asc = true)
            : base(asc)
        {
        }

        public override System.Linq.Expressions.Expression<Func<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, int?>> OrderFunc
        {
            get
            {
                // The key is Duration, so this order is what the Duration setting maps to.
                return (x => x.Duration);
            }
        }
    }

    public class UserNameOrder : AOrder<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, string>
    {
        public UserNameOrder(bool asc = true)
            : base(asc)
        {
        }

        public override System.Linq.Expressions.Expression<Func<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage, string>> OrderFunc
        {
            get
            {
                // Sorts through the User navigation by the user's full name.
                return (x => x.User.FullName);
            }
        }
    }

    /// <summary>
    /// Picks one sort column, UserName first and then Duration.
    /// </summary>
    public class UserUnifiedApplicationUsageOrdering : IOrdering<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage>
    {
        public OrderDirection UserName { get; set; }
        public OrderDirection Duration { get; set; }

        public IOrder<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage> AsOrder()
        {
            if (UserName != OrderDirection.None)
            {
                // For example, UserName Desc with Duration Asc gives UserNameOrder(false), and
                // Duration is not applied.
                return new UserNameOrder(UserName == OrderDirection.Asc);
            }
            else if (Duration != OrderDirection.None)
            {
                // Only Asc gives ascending; Desc gives descending.
                return new TimeOfActivityOrder(Duration == OrderDirection.Asc);
            }

            // With no column chosen, the longest durations come first, unlike the daily ordering's
            // ascending default.
            return new TimeOfActivityOrder(false);
        }
    }
}
