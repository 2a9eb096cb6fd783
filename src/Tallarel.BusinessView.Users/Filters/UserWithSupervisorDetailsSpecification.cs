/*
 * Builds filters over UserWithSupervisorDetails from three optional criteria, yielding them in the
 * order enabled, supervisor role, text search; a null criterion is skipped.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Domain.Model.Users;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserWithSupervisorDetailsSpecification : ISpecification<UserWithSupervisorDetails>
    {
        public bool? Enabled { get; set; }

        public bool? IsSupervisor { get; set; }

        public TextSearchSettings<UserTextSearchSpecification> Search { get; set; }

        /// <summary>
        /// As an iterator it reads the properties only when enumerated, so later changes are seen;
        /// with all three set, it yields three filters.
        /// </summary>
        public IEnumerable<IFilter<UserWithSupervisorDetails>> AsEnumerableFilters()
        {
            if (Enabled.HasValue)
            {
                yield return new UserWithSupervisorDetailsEnabledFilter(Enabled.Value);
            }
            if (IsSupervisor.HasValue)
            {
                yield return new UserWithSupervisorDetailsRoleFilter(IsSupervisor.Value);
            }
            if (Search != null)
            {
                yield return new UserWithSupervisorDetailsFullnameJobTitleContainsFilter(Search);
            }
        }
    }
}
