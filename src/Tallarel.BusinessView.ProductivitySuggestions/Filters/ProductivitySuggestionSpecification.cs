/*
 * Collects optional search criteria for suggestions and turns each criterion that is set into one
 * filter. AsEnumerableFilters yields them lazily in a fixed order: suggested productivity, status,
 * requester, then application name. The repository chains every yielded filter with Where, so a
 * suggestion must pass all of them to be kept.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using ProductivitySuggestionStatus = Tallarel.BusinessView.DomainModel.ProductivitySuggestions.ProductivitySuggestionStatus;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.BusinessView.ProductivitySuggestions.Filters
{
    public class ProductivitySuggestionSpecification : ISpecification<ProductivitySuggestion>
    {
        public int? RequesterId { get; set; }

        public TextSearchSettings<ApplicationsSearchSpecification> Search { get; set; }

        public ProductivitySuggestionStatus? Status { get; set; }

        public ProductivityLevel? SuggestedProductivity { get; set; }

        /// <summary>
        /// With every criterion null, the sequence is empty and the query is left unfiltered. With
        /// only RequesterId = 5, it yields a single requester filter for id 5.
        /// </summary>
        public IEnumerable<IFilter<ProductivitySuggestion>> AsEnumerableFilters()
        {
            if (SuggestedProductivity.HasValue)
            {
                yield return new SuggestedProductivityFilter(SuggestedProductivity.Value);
            }
            if (Status.HasValue)
            {
                yield return new ProductivitySuggestionStatusFilter(Status.Value);
            }
            if (RequesterId.HasValue)
            {
                yield return new ProductivitySuggestionRequesterFilter(RequesterId.Value);
            }
            // A Search with an empty Name still adds a filter, and that filter then matches
            // everything.
            if (Search != null)
            {
                yield return new ProductivitySuggestionApplicationNameFilter(Search);
            }
        }
    }
}
