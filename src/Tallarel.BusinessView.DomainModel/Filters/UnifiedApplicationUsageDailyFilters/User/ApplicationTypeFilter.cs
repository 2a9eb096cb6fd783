/*
 * Restricts per-user application usage rows to one unified application type, comparing
 * Application.ApplicationType with the value captured at construction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class ApplicationTypeFilter : IFilter<UnifiedApplicationUsage> {
        private readonly UnifiedApplicationType _unifiedApplicationType;

        public ApplicationTypeFilter(UnifiedApplicationType unifiedApplicationType) {
            _unifiedApplicationType = unifiedApplicationType;
        }

        /// <summary>
        /// Only rows whose type equals exactly that one value pass.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsage, bool>> Filter
            => x => x.Application.ApplicationType == _unifiedApplicationType;
    }
}
