/*
 * Orders suggestions by the application's FriendlyName. The asc flag defaults to true and is
 * passed to AOrder; the ordering class passes false when Application is set to a direction other
 * than Asc.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionApplicationOrder : AOrder<ProductivitySuggestion, string>
    {
        public ProductivitySuggestionApplicationOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestion, string>> OrderFunc => suggestion => suggestion.Application.FriendlyName;
    }
}
