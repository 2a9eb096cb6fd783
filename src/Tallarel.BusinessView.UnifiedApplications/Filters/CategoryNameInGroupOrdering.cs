/*
 * Sorts group application rows by category name. A row without a category sorts as an empty name,
 * so ascending order places uncategorized rows before named ones.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class CategoryNameInGroupOrdering : AOrder<UnifiedApplicationsForGroup, string>
    {
        public CategoryNameInGroupOrdering(bool asc) : base(asc)
        {
        }

        public override Expression<Func<UnifiedApplicationsForGroup, string>> OrderFunc
        {
            get { return x => x.Category != null ? x.Category.Name : string.Empty; }
        }
    }
}
