/*
 * Produces a predicate over UserProductivitySummary with the same logic as UserNameFilter. It does
 * a full-name substring match, case-sensitive or lowered according to the settings. When no name
 * is given, it matches nothing.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Users.Filters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity.Groups.Filter
{
    public class UserNameFilterUserProductivitySummarySimple : IFilter<UserProductivitySummary>
    {
        private readonly TextSearchSettings<UserTextSearchSpecification> _search;

        public UserNameFilterUserProductivitySummarySimple(TextSearchSettings<UserTextSearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<UserProductivitySummary, bool>> Filter
        {
            get
            {
                Expression<Func<UserProductivitySummary, bool>> f = u => false;
                if (!string.IsNullOrEmpty(_search.Fields.FullName))
                {
                    if (_search.CaseSensitive)
                    {
                        // The lambda captures _search, so the name inside it is read when the
                        // query runs, not when Filter is read. The CaseSensitive branch, however,
                        // is fixed at the time Filter is read.
                        f = u => u.User.FullName.Contains(_search.Fields.FullName);
                    }
                    else
                    {
                        // With CaseSensitive false, "SMI" and "John Smith" lower to "smi" and
                        // "john smith", so the summary matches.
                        f = u => u.User.FullName.ToLower().Contains(_search.Fields.FullName.ToLower());
                    }
                }
                return f;
            }
        }
    }
}
