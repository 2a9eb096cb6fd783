/*
 * Exposes the Entity Framework set of category patterns that CategoryPatternRepository reads and
 * changes.
 */
using System.Data.Entity;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.Patterns.Context
{
    public interface ICategoryPatternContext
    {
        DbSet<CategoryPattern> CategoryPatterns { get; set; }
    }
}
