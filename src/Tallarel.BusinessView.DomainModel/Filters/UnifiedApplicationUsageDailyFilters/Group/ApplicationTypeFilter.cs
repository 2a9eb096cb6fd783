/*
 * Restricts daily usage groups to applications of one unified application type, comparing each
 * group's Application.ApplicationType with the value captured at construction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class ApplicationTypeFilter : IFilter<UnifiedApplicationUsageGroupDaily> {
        private readonly UnifiedApplicationType _unifiedApplicationType;

        public ApplicationTypeFilter(UnifiedApplicationType unifiedApplicationType) {
            _unifiedApplicationType = unifiedApplicationType;
        }

        /// <summary>
        /// Plain equality on the enum, so one filter instance matches exactly one type value.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsageGroupDaily, bool>> Filter
            => x => x.Application.ApplicationType == _unifiedApplicationType;
    }
}
