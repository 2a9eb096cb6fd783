/*
 * Turns a text search into an expression over suggestions that matches when the search Name
 * appears inside the application's FriendlyName or inside its OriginalName. The empty-name check
 * and the choice between case-sensitive and case-insensitive comparison are made on each read of
 * Filter. The repository then adds the returned expression to its query with Where.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Filters
{
    public class ProductivitySuggestionApplicationNameFilter : IFilter<ProductivitySuggestion>
    {
        /// <summary>
        /// Search settings; Fields must be non-null because Filter reads Fields.Name on every get.
        /// </summary>
        private readonly TextSearchSettings<ApplicationsSearchSpecification> _productivitySuggestionSpecification;

        public ProductivitySuggestionApplicationNameFilter(TextSearchSettings<ApplicationsSearchSpecification> productivitySuggestionSpecification)
        {
            _productivitySuggestionSpecification = productivitySuggestionSpecification;
        }

        public Expression<Func<ProductivitySuggestion, bool>> Filter
        {
            get
            {
                // A null or empty Name matches every suggestion, as no search does.
                if (!string.IsNullOrEmpty(_productivitySuggestionSpecification.Fields.Name))
                {
                    // The case-insensitive path lowercases both sides: Name "Edit" against
                    // FriendlyName "Text Editor" compares "edit" with "text editor" and matches.
                    if (!_productivitySuggestionSpecification.CaseSensitive)
                    {
                        return suggestion => suggestion.Application.FriendlyName.ToLower().Contains(_productivitySuggestionSpecification.Fields.Name.ToLower())
                            || suggestion.Application.OriginalName.ToLower().Contains(_productivitySuggestionSpecification.Fields.Name.ToLower());
                    }
                    // On the case-sensitive path, the same Name "Edit" would not match an
                    // OriginalName of "editor".
                    return suggestion => suggestion.Application.FriendlyName.Contains(_productivitySuggestionSpecification.Fields.Name)
                        || suggestion.Application.OriginalName.Contains(_productivitySuggestionSpecification.Fields.Name);
                }

                // Returns a predicate that is always true, so this filter then keeps the whole
                // result.
                return suggestion => true;
            }
        }

    }
}
