/*
 * Orders suggestions by CreationDateTime. This is also the ascending fallback that
 * ProductivitySuggestionOrdering returns when no direction is chosen.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionCreateDateTimeOrder : AOrder<ProductivitySuggestion, DateTime>
    {
        public ProductivitySuggestionCreateDateTimeOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestion, DateTime>> OrderFunc => suggestion => suggestion.CreationDateTime;

    }
}
