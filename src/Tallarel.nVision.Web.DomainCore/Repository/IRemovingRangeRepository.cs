/*
 * Declares removal of a given collection of entities whose primary key type is TPKey.
 */
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.nVision.Web.DomainCore.Repository
{
	public interface IRemovingRangeRepository<TPKey, TEntity>
		where TEntity : class, IEntity<TPKey>
	{
		void RemoveRange(IEnumerable<TEntity> entitiesToRemove);
	}
}
