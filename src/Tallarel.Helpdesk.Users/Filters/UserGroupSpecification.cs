using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserGroupSpecification : ISpecification<UserGroup>
    {
        public TextSearchSettings<UserGroupTextSearchSpecification> Search { get; set; }

        /// <summary>
        /// Lazily yields a name filter only when Search is set. A null Search yields no filters.
        /// </summary>
        public IEnumerable<IFilter<UserGroup>> AsEnumerableFilters()
        {
            if (Search != null)
            {
                yield return new UserGroupNameFilter(Search);
            }
        }
    }
}
