/*
 * Sorts group application rows by IsExceptionInGroup. Booleans order false before true, so
 * ascending puts rows that are not group exceptions first.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class ActivityExceptionInGroupOrdering : AOrder<UnifiedApplicationsForGroup, bool>
    {
        public ActivityExceptionInGroupOrdering(bool asc) : base(asc)
        {
        }

        public override Expression<Func<UnifiedApplicationsForGroup, bool>> OrderFunc => x => x.IsExceptionInGroup;
    }
}
