/*
 * Sort order that splits group grid rows by whether Exception is set. The key is a bool, and in
 * ascending LINQ ordering false (no exception) sorts before true.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridByGroupViewModel
{
    public class ActivityExceptionOrder : AOrder<ApplicationGridForGroupViewModel, bool>
    {
        public ActivityExceptionOrder(bool asc)
            : base(asc)
        { }

        public override Expression<System.Func<ApplicationGridForGroupViewModel, bool>> OrderFunc => x => x.Exception != null;
    }
}
