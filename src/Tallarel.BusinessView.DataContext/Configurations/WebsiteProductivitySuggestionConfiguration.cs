/*
 * Requires every WebsiteProductivitySuggestion to reference a Website, which has no
 * back-collection of suggestions.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class WebsiteProductivitySuggestionConfiguration : EntityTypeConfiguration<WebsiteProductivitySuggestion>
    {
        public WebsiteProductivitySuggestionConfiguration()
        {
            HasRequired(suggestion => suggestion.Website).WithMany();
        }
    }
}
