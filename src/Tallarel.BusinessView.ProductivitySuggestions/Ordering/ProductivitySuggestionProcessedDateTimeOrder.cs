/*
 * Orders suggestions by ProcessingDateTime. The key is nullable, so suggestions without a
 * processing time still sort and are not dropped.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionProcessedDateTimeOrder : AOrder<ProductivitySuggestion, DateTime?>
    {
        public ProductivitySuggestionProcessedDateTimeOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestion, DateTime?>> OrderFunc => suggestion => suggestion.ProcessingDateTime;

    }
}
