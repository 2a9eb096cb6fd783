/*
 * Filter keeping group grid rows whose Activity.TotalTime is at least the given minimum. The bound
 * is inclusive: a minimum of 60 keeps 60 and drops 59.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridByGroupViewModel.Filters
{
    public class MinTimeOfActivityFilter : IFilter<ApplicationGridForGroupViewModel>
    {
        private readonly int _minTimeOfActivity;

        public MinTimeOfActivityFilter(int minTimeOfActivity)
        {
            _minTimeOfActivity = minTimeOfActivity;
        }

        public Expression<Func<ApplicationGridForGroupViewModel, bool>> Filter => x => x.Activity.TotalTime >= _minTimeOfActivity;
    }
}
