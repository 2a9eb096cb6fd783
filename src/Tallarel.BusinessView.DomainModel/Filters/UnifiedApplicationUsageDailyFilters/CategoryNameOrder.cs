/*
 * Supplies the category-name key by which activity summaries are sorted; the asc flag is handed
 * unchanged to the base class, which receives this selector through OrderFunc.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters
{
    public class CategoryNameOrder : AOrder<UnifiedApplicationActivitySummary, string>
    {
        public CategoryNameOrder(bool asc)
            : base(asc)
        {
        }

        public override System.Linq.Expressions.Expression<Func<UnifiedApplicationActivitySummary, string>> OrderFunc
        {
            get
            {
                return (unifiedApplicationActivitySummary => unifiedApplicationActivitySummary.Application.Category.Name);
            }
        }
    }
}
