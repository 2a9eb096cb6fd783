/*
 * Keeps only suggestions whose Status equals the given status value, and exposes this as an
 * expression for the repository's Where chain.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using ProductivitySuggestionStatus = Tallarel.BusinessView.DomainModel.ProductivitySuggestions.ProductivitySuggestionStatus;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Filters
{
    public class ProductivitySuggestionStatusFilter : IFilter<ProductivitySuggestion>
    {
        /// <summary>
        /// The status type comes from the domain model namespace and is aliased, so this is the
        /// type compared with the suggestion's Status.
        /// </summary>
        private readonly ProductivitySuggestionStatus _productivitySuggestionStatus;

        public ProductivitySuggestionStatusFilter(ProductivitySuggestionStatus productivitySuggestionStatus)
        {
            _productivitySuggestionStatus = productivitySuggestionStatus;
        }

        public Expression<Func<ProductivitySuggestion, bool>> Filter
        {
            get { return s => s.Status == _productivitySuggestionStatus; }
        }
    }
}
