/*
 * Orders suggestions by their Status enum value, using the domain-model status type named by the
 * alias. The asc flag selects ascending and defaults to true.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using ProductivitySuggestionStatus = Tallarel.BusinessView.DomainModel.ProductivitySuggestions.ProductivitySuggestionStatus;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionStatusOrder : AOrder<ProductivitySuggestion, ProductivitySuggestionStatus>
    {
        public ProductivitySuggestionStatusOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestion, ProductivitySuggestionStatus>> OrderFunc => user => user.Status;
    }
}
