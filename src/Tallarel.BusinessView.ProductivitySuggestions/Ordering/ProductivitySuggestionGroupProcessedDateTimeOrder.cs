/*
 * Orders suggestion groups by ProcessDateTime. The key is nullable, so groups without a value
 * still take part in the sort.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionGroupProcessedDateTimeOrder : AOrder<ProductivitySuggestionGroup, DateTime?>
    {
        public ProductivitySuggestionGroupProcessedDateTimeOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<ProductivitySuggestionGroup, DateTime?>> OrderFunc => suggestion => suggestion.ProcessDateTime;

    }
}
