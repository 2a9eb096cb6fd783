/*
 * Orders suggestion groups by LastCreateDateTime. It also serves as the group ordering's ascending
 * default when no direction is set.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionGroupCreateDateTimeOrder : AOrder<ProductivitySuggestionGroup, DateTime>
    {
        public ProductivitySuggestionGroupCreateDateTimeOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestionGroup, DateTime>> OrderFunc => suggestion => suggestion.LastCreateDateTime;

    }
}
