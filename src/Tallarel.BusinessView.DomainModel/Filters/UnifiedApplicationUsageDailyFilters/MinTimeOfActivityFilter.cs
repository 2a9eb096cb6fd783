/*
 * Yields a predicate that keeps activity summaries whose Duration reaches a minimum.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters
{
    public class MinTimeOfActivityFilter : IFilter<UnifiedApplicationActivitySummary>
    {
        private readonly int _minDuration;

        public MinTimeOfActivityFilter(int minDuration)
        {
            _minDuration = minDuration;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationActivitySummary, bool>> Filter
        {
            get
            {
                // The bound is inclusive: with 60, a Duration of 60 passes and 59 is dropped.
                return (x => x.Duration >= _minDuration);
            }
        }
    }
}
