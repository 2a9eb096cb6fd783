/*
 * Builds a LINQ expression that keeps productivity summaries whose user's full name contains the
 * search text, so it can be composed into queries through IFilter.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Users.Filters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups.Filter
{
    public class UserNameFilter : IFilter<UserProductivitySummary>
    {
        private readonly TextSearchSettings<UserTextSearchSpecification> _search;

        public UserNameFilter(TextSearchSettings<UserTextSearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<UserProductivitySummary, bool>> Filter
        {
            get
            {
                // Starting from false means that an empty or null search name matches no summary
                // at all, rather than every summary.
                Expression<Func<UserProductivitySummary, bool>> f = u => false;
                if (!string.IsNullOrEmpty(_search.Fields.FullName))
                {
                    if (_search.CaseSensitive)
                    {
                        f = u => u.User.FullName.Contains(_search.Fields.FullName);
                    }
                    else
                    {
                        // Both sides are lowered before the substring test. For example, the
                        // search "ANN" becomes "ann", which is found inside "joanna", so the
                        // summary for "Joanna" is kept.
                        f = u => u.User.FullName.ToLower().Contains(_search.Fields.FullName.ToLower());
                    }
                }
                return f;
            }
        }
    }
}
