/*
 * Declares lookup of a single entity by its primary key.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public interface IReadingRepositoryWithDeleted<TPKey, TEntity>
		where TEntity : class, IEntity<TPKey>
	{
		TEntity Get(TPKey pkey);
	}
}
