/*
 * Keeps group application rows of one application type, comparing the enum values as integers.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class ApplicationTypeFilter : IFilter<UnifiedApplicationsForGroup>
    {
        private readonly UnifiedApplicationType _applicationType;

        public ApplicationTypeFilter(UnifiedApplicationType applicationType)
        {
            _applicationType = applicationType;
        }

        /// <summary>
        /// The type is fixed at construction, so each filter instance matches a single type.
        /// </summary>
        public Expression<Func<UnifiedApplicationsForGroup, bool>> Filter =>
            x => (int)x.ApplicationType == (int)_applicationType;
    }
}
