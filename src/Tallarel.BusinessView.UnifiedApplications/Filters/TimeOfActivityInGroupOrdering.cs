/*
 * Sorts group application rows by time of use, descending unless asc is passed;
 * UnifiedApplicationsInGroupOrdering uses it descending when no other sort is chosen.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class TimeOfActivityInGroupOrdering : AOrder<UnifiedApplicationsForGroup, int>
    {
        public TimeOfActivityInGroupOrdering(bool asc = false) : base(asc)
        {
        }

        public override Expression<Func<UnifiedApplicationsForGroup, int>> OrderFunc =>
            x => x.TimeOfUse.Value;
    }
}
