/*
 * A productivity suggestion that targets one application through a virtual navigation property.
 */
namespace Tallarel.BusinessView.DomainModel.ProductivitySuggestions
{
    using DomainModel.Applications;

    public class ApplicationProductivitySuggestion : ProductivitySuggestion
    {
        public virtual Application Application { get; set; }
    }
}
