/*
 * Makes each ApplicationProductivitySuggestion require an Application, with no suggestion
 * collection on Application and the foreign key name left to convention.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;

namespace Tallarel.BusinessView.DataContext.Configurations {
	public class ApplicationProductivitySuggestionConfiguration : EntityTypeConfiguration<ApplicationProductivitySuggestion>
	{
		public ApplicationProductivitySuggestionConfiguration() {
			HasRequired(suggestion => suggestion.Application).WithMany();
		}
	}
}
