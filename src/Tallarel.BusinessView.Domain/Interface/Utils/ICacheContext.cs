using Tallarel.BusinessView.Domain.Model.Utils;
using System.Data.Entity;



namespace Tallarel.BusinessView.Domain.Interface.Utils
{
    /// <summary>
    /// Database context interface for cache
    /// </summary>
    public interface ICacheContext
    {
        /// <summary>
        /// DbSet of <see cref="CacheEntry"/>
        /// </summary>
        DbSet<CacheEntry> CacheEntries { get; }
    }
}
