/*
 * Turns optional text-search settings into filters for subordinate productivity summaries. It
 * yields one filter when Search is set and none otherwise, so a null Search leaves the list
 * unfiltered.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Productivity.Groups.Filter;
using Tallarel.BusinessView.Users.Filters;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.BusinessView.Productivity.Groups
{
    public class UserSubordinateSpecification : ISpecification<UserProductivitySummary>
    {
        public TextSearchSettings<UserTextSearchSpecification> Search { get; set; }

        public IEnumerable<IFilter<UserProductivitySummary>> AsEnumerableFilters()
        {
            if (Search != null)
            {
                yield return new UserNameFilterUserProductivitySummarySimple(Search);
            }
        }
    }
}
