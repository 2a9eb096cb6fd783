/*
 * Exposes the Entity Framework set of website patterns that WebsitePatternRepository looks up and
 * adds to.
 */
using System.Data.Entity;
using Tallarel.BusinessView.DomainModel.Pattern;

namespace Tallarel.BusinessView.Patterns.Context
{
    public interface IWebsitePatternContext
    {
        DbSet<WebsitePattern> WebsitePatterns { get; set; }
    }
}
