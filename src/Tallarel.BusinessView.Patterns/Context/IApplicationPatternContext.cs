/*
 * Exposes the Entity Framework set of application patterns, so repositories can query and add to
 * it.
 */
using System.Data.Entity;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.Patterns.Context
{
    public interface IApplicationPatternContext
    {
        DbSet<ApplicationPattern> ApplicationPatterns { get; set; }
    }
}
