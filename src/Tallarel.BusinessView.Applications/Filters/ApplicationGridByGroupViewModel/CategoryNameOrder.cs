/*
 * Sort order for group grid rows keyed on the Name of each row's Category. Direction comes from
 * the asc flag passed to the AOrder base.
 */
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridByGroupViewModel
{
    public class CategoryNameOrder : AOrder<ApplicationGridForGroupViewModel, string>
    {
        public CategoryNameOrder(bool asc)
            : base(asc)
        { }

        public override Expression<System.Func<ApplicationGridForGroupViewModel, string>> OrderFunc => x => x.Category.Name;
    }
}
