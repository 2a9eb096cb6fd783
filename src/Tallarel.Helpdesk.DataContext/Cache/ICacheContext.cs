/*
 * Gives cache code one entity set of stored cache entries to query and add to.
 */
using System.Data.Entity;

namespace Tallarel.Helpdesk.DataContext.Cache
{
	internal interface ICacheContext
	{
		IDbSet<CacheEntry> CacheEntries { get; }
	}
}
