/*
 * Exposes the Entity Framework set of cache entries.
 */
using Tallarel.HelpDesk.Domain.Model.Utils;
using System.Data.Entity;

namespace Tallarel.HelpDesk.Domain.Interface.Utils
{
    public interface ICacheContext
    {
        DbSet<CacheEntry> CacheEntries { get; }
    }
}
