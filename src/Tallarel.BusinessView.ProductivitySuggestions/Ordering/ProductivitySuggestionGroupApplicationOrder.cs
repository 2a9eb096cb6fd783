/*
 * Orders suggestion groups by the string form of ApplicationId. Groups are therefore compared as
 * text rather than by the id's own value; asc defaults to ascending.
 */
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.ProductivitySuggestions.Ordering
{
    public class ProductivitySuggestionGroupApplicationOrder : AOrder<Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestionGroup, string>
    {
        public ProductivitySuggestionGroupApplicationOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<Tallarel.BusinessView.DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestionGroup, string>> OrderFunc => suggestion => suggestion.ApplicationId.ToString();

    }
}
