/*
 * Sort order for group grid rows by Activity.TotalTime as a nullable long key.
 */
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridByGroupViewModel
{
    public class TimeOfActivityOrder : AOrder<ApplicationGridForGroupViewModel, long?>
    {
        /// <summary>
        /// asc defaults to false here, the opposite of the ApplicationGridView version, which
        /// defaults to true.
        /// </summary>
        public TimeOfActivityOrder(bool asc = false)
            : base(asc)
        { }

        public override Expression<System.Func<ApplicationGridForGroupViewModel, long?>> OrderFunc => x => x.Activity.TotalTime;
    }
}
