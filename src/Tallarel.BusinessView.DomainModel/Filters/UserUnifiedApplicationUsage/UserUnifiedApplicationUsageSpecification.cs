/*
 * Wraps an optional text search over users into the filter list for user usage rows; with Search
 * null the sequence is empty.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UserUnifiedApplicationUsage
{
    public class UserUnifiedApplicationUsageSpecification : ISpecification<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage>
    {
        public TextSearchSettings<UserUnifiedApplicationUsageUserTextSearchSpecification> Search { get; set; }

        public IEnumerable<IFilter<Tallarel.BusinessView.DomainModel.UserUnifiedApplicationUsage>> AsEnumerableFilters()
        {
            // Which user fields are searched depends on which fields of the settings are filled
            // in.
            if (Search != null)
            {
                yield return new UserUnifiedApplicationUsageUserFilter(Search);
            }
        }
    }
}
