/*
 * A productivity suggestion that targets one website through a virtual navigation property.
 */
namespace Tallarel.BusinessView.DomainModel.ProductivitySuggestions
{
    using DomainModel.Websites;

    public class WebsiteProductivitySuggestion : ProductivitySuggestion
    {
        public virtual Website Website { get; set; }
    }
}
