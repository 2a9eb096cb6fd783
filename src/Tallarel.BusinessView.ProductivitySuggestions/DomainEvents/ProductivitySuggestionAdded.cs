/*
 * Event object for a newly added productivity suggestion, holding its id, the current productivity
 * level, the suggested new level and the origin. The constructor sets all four values. Only the
 * two level properties are read-only afterwards; Origin and the id can still be reassigned.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;
using System;

namespace Tallarel.BusinessView.ProductivitySuggestions.DomainEvents
{
    public class ProductivitySuggestionAdded : IDomainEvent
    {
        public ProductivitySuggestionAdded(Guid productivitySuggestionId, ProductivityLevel currentProductivity, ProductivityLevel newProductivity, Origin origin)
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
