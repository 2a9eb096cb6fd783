/*
 * Orders suggestions by the requester's FullName as a string key. The order is ascending unless
 * false is passed.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionRequesterOrder : AOrder<ProductivitySuggestion, string>
    {
        public ProductivitySuggestionRequesterOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestion, string>> OrderFunc => suggestion => suggestion.Requester.FullName;

    }
}
