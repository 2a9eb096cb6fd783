/*
 * Fluent mapping for ProductivitySuggestion: key on Id, a required Requester, an optional
 * ProcessingUser, and separate non-unique indexes on both timestamps, the suggested productivity
 * and the status.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;

namespace Tallarel.BusinessView.DataContext.Configurations
{
	public class ProductivitySuggestionConfiguration : EntityTypeConfiguration<ProductivitySuggestion>
	{
		public ProductivitySuggestionConfiguration()
		{
			HasKey(exc => exc.Id);
			// A suggestion cannot be saved without a Requester, and the parameterless WithMany
			// leaves no navigation collection on the user side.
			HasRequired(suggestion => suggestion.Requester)
				.WithMany();
			HasOptional(suggestion => suggestion.ProcessingUser);
			HasIndex(suggestion => suggestion.CreationDateTime);
			HasIndex(suggestion => suggestion.ProcessingDateTime);
			HasIndex(suggestion => suggestion.SuggestedProductivity);
			HasIndex(suggestion => suggestion.Status);
		}
	}
}
