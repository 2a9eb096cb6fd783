/*
 * Yields a predicate expression that keeps activity summaries whose application type equals the
 * one passed to the constructor; the value is fixed at construction and the getter builds a fresh
 * expression on every read.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters
{
    public class ApplicationTypeFilter : IFilter<UnifiedApplicationActivitySummary>
    {
        private readonly UnifiedApplicationType _unifiedApplicationType;

        public ApplicationTypeFilter(UnifiedApplicationType unifiedApplicationType)
        {
            _unifiedApplicationType = unifiedApplicationType;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationActivitySummary, bool>> Filter
        {
            get
            {
                return (x => x.Application.ApplicationType == _unifiedApplicationType);
            }
        }
    }
}
