/*
 * Turns optional user criteria into a lazy sequence of IFilter<User> objects. A property left null
 * adds no filter, so an empty specification yields nothing. Set properties yield filters in a
 * fixed order: activated, enabled, id, supervisor role, then text search.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserSpecification : ISpecification<User>
    {
        public bool? Activated { get; set; }

        public bool? Enabled { get; set; }

        public int[] Id { get; set; }

        public bool? IsSupervisor { get; set; }

        public TextSearchSettings<UserTextSearchSpecification> Search { get; set; }

        public IEnumerable<IFilter<User>> AsEnumerableFilters()
        {
            if (Activated.HasValue)
            {
                yield return new ActivatedFilter(Activated.Value);
            }
            if (Enabled.HasValue)
            {
                yield return new UserEnabledFilter(Enabled.Value);
            }
            // An empty Id array is not null, so it still yields an IdFilter.
            if (Id != null)
            {
                yield return new IdFilter(Id);
            }
            if (IsSupervisor.HasValue)
            {
                yield return new UserSupervisorRoleFilter(IsSupervisor.Value);
            }
            if (Search != null)
            {
                yield return new UserTextSearchFilter(Search);
            }
        }
    }
}
