/*
 * Builds a text-search predicate over application activity summaries, matching a search name
 * against the friendly name or, when present, the original name. Each case branch is written as
 * one lambda with an explicit null guard on OriginalName, instead of separate expressions joined
 * by an aggregator.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters {
    public class PhraseFilter : IFilter<UnifiedApplicationActivitySummary> {
        private TextSearchSettings<UnifiedApplicationUsageSearchSpecification> _search;

        public PhraseFilter(TextSearchSettings<UnifiedApplicationUsageSearchSpecification> search) {
            _search = search;
        }

        public Expression<Func<UnifiedApplicationActivitySummary, bool>> Filter {
            get {
                // A null or empty name skips both branches and falls to a predicate that rejects
                // every summary.
                if (!String.IsNullOrEmpty(_search.Fields.Name)) {
                    // The case-insensitive branch lowers both sides; a summary whose OriginalName
                    // is null can still match through FriendlyName.
                    if (!_search.CaseSensitive) {
                        return
                            u =>
                                u.Application.FriendlyName.ToLower().Contains(_search.Fields.Name.ToLower()) ||
                                (u.Application.OriginalName != null &&
                                 u.Application.OriginalName.ToLower().Contains(_search.Fields.Name.ToLower()));
                    }

                    return
                        u => u.Application.FriendlyName.Contains(_search.Fields.Name) ||
                             (u.Application.OriginalName != null && u.Application.OriginalName.Contains(_search.Fields.Name));
                }

                return u => false;
            }
        }
    }
}
