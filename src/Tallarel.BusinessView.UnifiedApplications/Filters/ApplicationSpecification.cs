/*
 * Turns an optional application text search into filters over UnifiedApplication.
 * ApplicationSpecification yields a friendly-name filter when the search settings and their fields
 * are present. That filter builds a Contains expression and lowers both sides when the search is
 * not case-sensitive. ApplicationsSearchSpecification holds the single Name field that is searched
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class ApplicationFriendlyNameContainsFilter : IFilter<UnifiedApplication>
    {
        private readonly TextSearchSettings<ApplicationsSearchSpecification>
            _activityExceptionsSearchSpecification;

        public ApplicationFriendlyNameContainsFilter(
            TextSearchSettings<ApplicationsSearchSpecification>
                activityExceptionsSearchSpecification)
        {
            _activityExceptionsSearchSpecification = activityExceptionsSearchSpecification;
        }

        public Expression<Func<UnifiedApplication, bool>> Filter
        {
            get
            {
                // An empty or null search name matches everything, as no search does.
                Expression<Func<UnifiedApplication, bool>> expression = u => true;
                if (!string.IsNullOrEmpty(_activityExceptionsSearchSpecification.Fields.Name))
                {
                    // The case-insensitive branch lowercases both FriendlyName and the search
                    // text, so the text "Word" matches an application named "MS WORD". The
                    // case-sensitive branch would not match it.
                    expression = _activityExceptionsSearchSpecification.CaseSensitive
                        ? app => app.FriendlyName.Contains(_activityExceptionsSearchSpecification.Fields.Name)
                        : app => app.FriendlyName.ToLower()
                            .Contains(_activityExceptionsSearchSpecification.Fields.Name.ToLower());
                }
                return expression;
            }
        }
    }

    public class ApplicationSpecification : ISpecification<UnifiedApplication>
    {
        public TextSearchSettings<ApplicationsSearchSpecification> Search { get; set; }

        /// <summary>
        /// Yields nothing when Search or its Fields is null, so an absent search adds no filter;
        /// otherwise it yields exactly one filter.
        /// </summary>
        public IEnumerable<IFilter<UnifiedApplication>> AsEnumerableFilters()
        {
            if (Search != null)
            {
                if (Search.Fields != null)
                {
                    if (Search.Fields != null)
                    {
                        yield return new ApplicationFriendlyNameContainsFilter(Search);
                    }
                }
            }
        }
    }

    public class ApplicationsSearchSpecification
    {
        public string Name { get; set; }
    }
}
