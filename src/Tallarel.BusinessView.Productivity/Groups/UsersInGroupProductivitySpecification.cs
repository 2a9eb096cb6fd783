/*
 * Turns optional text-search settings into filters for productivity summaries of users in a group.
 * It yields at most one filter and none when Search is null, so a null Search means no filtering.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Productivity.Groups.Filter;
using Tallarel.BusinessView.Users.Filters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups
{
    using UserNameFilter = Tallarel.BusinessView.Productivity.Groups.Filter.UserNameFilter;
    public class UsersInGroupProductivitySpecification : ISpecification<UserProductivitySummary>
    {
        public TextSearchSettings<UserTextSearchSpecification> Search { get; set; }

        public IEnumerable<IFilter<UserProductivitySummary>> AsEnumerableFilters()
        {
            if (Search != null)
            {
                // The alias above ties the name UserNameFilter to the type in the Groups.Filter
                // namespace, even though Users.Filters is also imported.
                yield return new UserNameFilter(Search);
            }
        }
    }
}
