/*
 * Sort order for group grid rows by the application's FriendlyName string. The constructor has no
 * default, so callers must choose the direction.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridByGroupViewModel
{
    public class NameOrder : AOrder<ApplicationGridForGroupViewModel, string>
    {
        public NameOrder(bool asc)
            : base(asc)
        { }

        public override Expression<System.Func<ApplicationGridForGroupViewModel, string>> OrderFunc => x => x.FriendlyName;
    }
}
