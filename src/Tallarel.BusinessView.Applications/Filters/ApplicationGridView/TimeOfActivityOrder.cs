/*
 * Sort order for application grid rows by ActivitySum as a nullable int key.
 */
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridView
{
    public class TimeOfActivityOrder : AOrder<ApplicationGridModel, int?>
    {
        /// <summary>
        /// Defaults to ascending, unlike the group grid version, which defaults to false.
        /// </summary>
        public TimeOfActivityOrder(bool asc = true)
            : base(asc)
        { }

        public override Expression<System.Func<ApplicationGridModel, int?>> OrderFunc => x => x.ActivitySum;
    }
}
