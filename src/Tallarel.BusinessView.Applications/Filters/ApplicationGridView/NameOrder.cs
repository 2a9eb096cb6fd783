/*
 * Sort order for application grid rows by FriendlyName. Callers must pass the direction because
 * there is no default.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridView
{
    public class NameOrder : AOrder<ApplicationGridModel, string>
    {
        public NameOrder(bool asc)
            : base(asc)
        { }

        public override Expression<System.Func<ApplicationGridModel, string>> OrderFunc => x => x.FriendlyName;
    }
}
