/*
 * Keeps only suggestions whose SuggestedProductivity equals the given level. The specification
 * adds this filter only when SuggestedProductivity has a value.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Filters
{
    public class SuggestedProductivityFilter : IFilter<ProductivitySuggestion>
    {
        private readonly ProductivityLevel _productivityLevel;

        public SuggestedProductivityFilter(ProductivityLevel productivityLevel)
        {
            _productivityLevel = productivityLevel;
        }

        public Expression<Func<ProductivitySuggestion, bool>> Filter
        {
            // Matches the level exactly, so suggestions at any other level are excluded.
            get { return s => s.SuggestedProductivity == _productivityLevel; }
        }
    }
}
