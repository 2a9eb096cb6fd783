/*
 * Sort order for application grid rows by category name. It uses the same key as the group grid
 * version, typed on ApplicationGridModel.
 */
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridView
{
    public class CategoryNameOrder : AOrder<ApplicationGridModel, string>
    {
        public CategoryNameOrder(bool asc)
            : base(asc)
        { }

        public override Expression<System.Func<ApplicationGridModel, string>> OrderFunc => x => x.Category.Name;
    }
}
