/*
 * Exposes the Entity Framework set of suggestions that the repository queries and adds to.
 */
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using System.Data.Entity;

namespace Tallarel.BusinessView.ProductivitySuggestions
{
    public interface IProductivitySuggestionContext
    {
        DbSet<ProductivitySuggestion> ProductivitySuggestions { get; set; }
    }
}
