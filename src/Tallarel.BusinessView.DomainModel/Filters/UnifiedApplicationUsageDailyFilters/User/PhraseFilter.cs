/*
 * Builds a text-search predicate over per-user usage rows: with a non-empty search name, a row
 * matches when its application's friendly or original name contains it. Each name test is its own
 * expression, picked by the case-sensitivity flag, and OrExpressionsAggregator joins them into one
 * OR predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User
{
    public class PhraseFilter : IFilter<UnifiedApplicationUsage>
    {
        private TextSearchSettings<UnifiedApplicationUsageSearchSpecification> _search;

        public PhraseFilter(TextSearchSettings<UnifiedApplicationUsageSearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<UnifiedApplicationUsage, bool>> Filter
        {
            get
            {
                // A null or empty name skips the search and falls to a predicate that rejects
                // every row.
                if (!String.IsNullOrEmpty(_search.Fields.Name))
                {
                    // The case-insensitive forms lower both sides, so "Alpha" matches a search for
                    // "ALP"; matching on another name field means adding another entry to this
                    // list.
                    var filters = new List<Expression<Func<UnifiedApplicationUsage, bool>>>
                    {
                        _search.CaseSensitive
                            ? u => u.Application.FriendlyName.Contains(_search.Fields.Name)
                            : u => u.Application.FriendlyName.ToLower().Contains(_search.Fields.Name.ToLower()),
                        _search.CaseSensitive
                            ? u => u.Application.OriginalName.Contains(_search.Fields.Name)
                            : u => u.Application.OriginalName.ToLower().Contains(_search.Fields.Name.ToLower()),
                    };

                    return new OrExpressionsAggregator<UnifiedApplicationUsage>(filters).Aggregate();
                }

                return u => false;
            }
        }
    }
}
