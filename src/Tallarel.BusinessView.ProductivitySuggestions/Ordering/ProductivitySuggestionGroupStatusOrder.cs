/*
 * Orders suggestion groups by Status, using the domain-model status enum brought in by the alias.
 * The sort follows the enum's values, and asc chooses ascending by default.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using ProductivitySuggestionStatus = Tallarel.BusinessView.DomainModel.ProductivitySuggestions.ProductivitySuggestionStatus;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionGroupStatusOrder : AOrder<ProductivitySuggestionGroup, ProductivitySuggestionStatus>
    {
        public ProductivitySuggestionGroupStatusOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestionGroup, ProductivitySuggestionStatus>> OrderFunc => user => user.Status;
    }
}
