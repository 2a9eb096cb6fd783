/*
 * Filter keeping daily activity rows whose application FriendlyName contains the search Name. Case
 * handling follows the CaseSensitive setting.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters
{
    public class PhraseFilter : IFilter<DomainModel.Applications.UserDailyApplicationActivity>
    {
        private TextSearchSettings<ApplicationDailySearchSpecification> _search;

        public PhraseFilter(TextSearchSettings<ApplicationDailySearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<DomainModel.Applications.UserDailyApplicationActivity, bool>> Filter
        {
            get
            {
                if (!string.IsNullOrEmpty(_search.Fields.Name))
                {
                    // The case-insensitive path lowercases both sides before Contains, so the name
                    // "Edit" matches "TEXT EDITOR" here but not on the case-sensitive path.
                    if (!_search.CaseSensitive)
                        return u => u.Application.FriendlyName.ToLower().Contains(_search.Fields.Name.ToLower());
                    return u => u.Application.FriendlyName.Contains(_search.Fields.Name);
                }

                // A null or empty Name yields a filter that rejects every row, so adding this
                // filter with no phrase empties the result.
                return u => false;
            }
        }
    }
}
