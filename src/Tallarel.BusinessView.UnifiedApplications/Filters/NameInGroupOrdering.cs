/*
 * Sorts group application rows by Name, ascending or descending as chosen at construction;
 * UnifiedApplicationsInGroupOrdering gives this sort first priority.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class NameInGroupOrdering : AOrder<UnifiedApplicationsForGroup, string>
    {
        public NameInGroupOrdering(bool asc) : base(asc)
        {
        }

        public override Expression<Func<UnifiedApplicationsForGroup, string>> OrderFunc => x => x.Name;
    }
}
