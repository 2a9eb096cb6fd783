/*
 * Filter keeping application grid rows whose ActivitySum is at least the minimum. The bound is
 * inclusive: a minimum of 300 keeps 300 and drops 299.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridView.Filters
{
    public class MinTimeOfActivityFilter : IFilter<ApplicationGridModel>
    {
        private readonly int _minTimeOfActivity;

        public MinTimeOfActivityFilter(int minTimeOfActivity)
        {
            _minTimeOfActivity = minTimeOfActivity;
        }

        public Expression<Func<ApplicationGridModel, bool>> Filter => x => x.ActivitySum >= _minTimeOfActivity;
    }
}
