/*
 * Keeps only suggestions whose Requester has the given user id, as an expression that the
 * repository adds to its query with Where.
 */
using Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Filters
{
    public class ProductivitySuggestionRequesterFilter : IFilter<ProductivitySuggestion>
    {
        /// <summary>
        /// Captured in the expression and compared with Requester.Id for exact equality.
        /// </summary>
        private readonly int _userId;

        public ProductivitySuggestionRequesterFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<ProductivitySuggestion, bool>> Filter
        {
            get { return s => s.Requester.Id == _userId; }
        }
    }
}
