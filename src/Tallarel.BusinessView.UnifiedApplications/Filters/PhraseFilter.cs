/*
 * Matches group application names against a search phrase, either case-sensitively or by
 * lowercasing both the name and the phrase.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.BusinessView.UnifiedApplications.Filters.Group;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class PhraseFilter : IFilter<UnifiedApplicationsForGroup>
    {
        private TextSearchSettings<UnifiedApplicationsInGroupSearchSpecification> _search;

        public PhraseFilter(TextSearchSettings<UnifiedApplicationsInGroupSearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<UnifiedApplicationsForGroup, bool>> Filter
        {
            get
            {
                // The phrase and the case setting are read each time Filter is accessed, not at
                // construction, so later changes to the shared settings object still take effect.
                if (!string.IsNullOrEmpty(_search.Fields.Name))
                {
                    if (!_search.CaseSensitive)
                    {
                        // With the phrase "chat", a name "TeamChat" matches here but not in the
                        // case-sensitive branch.
                        return u => u.Name.ToLower().Contains(_search.Fields.Name.ToLower());
                    }
                    else
                    {
                        return u => u.Name.Contains(_search.Fields.Name);
                    }
                }

                return u => false;
            }
        }
    }
}
