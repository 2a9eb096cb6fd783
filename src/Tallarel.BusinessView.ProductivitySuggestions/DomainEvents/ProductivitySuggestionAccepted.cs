/*
 * Event object for an accepted productivity suggestion, carrying the suggestion id, the
 * productivity level before acceptance and the proposed level, plus its origin. The two levels are
 * get-only and set once by the constructor, while Origin and ProductivitySuggestionId keep public
 * setters.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;
using System;

namespace Tallarel.BusinessView.ProductivitySuggestions.DomainEvents
{
    public class ProductivitySuggestionAccepted : IDomainEvent
    {
        public ProductivitySuggestionAccepted(Guid productivitySuggestionId, ProductivityLevel currentProductivity, ProductivityLevel newProductivity, Origin origin)
        {
            ProductivitySuggestionId = productivitySuggestionId;
            CurrentProductivity = currentProductivity;
            NewProductivity = newProductivity;
            Origin = origin;
        }

        public ProductivityLevel CurrentProductivity { get; }

        public ProductivityLevel NewProductivity { get; }

        public Origin Origin { get; set; }

        public Guid ProductivitySuggestionId { get; set; }

    }
}
