/*
 * Specification whose only criterion is text search: a null Search yields no filter, otherwise one
 * UserTextSearchFilter is built when the sequence is enumerated.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UsersInGroupSpecification : ISpecification<User>
    {
        public TextSearchSettings<UserTextSearchSpecification> Search { get; set; }

        public IEnumerable<IFilter<User>> AsEnumerableFilters()
        {
            if (Search != null)
            {
                yield return new UserTextSearchFilter(Search);
            }
        }
    }
}
