/*
 * Combines the shared add, read, read-all, remove and add-or-update repository contracts for
 * categories; CategoryRepository implements it and adds TryGet.
 */
using System;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Categories
{
	public interface ICategoryRepository : IAddingRepository<Guid, Category>, IReadingRepository<Guid, Category>, IReadingAllRepository<Guid, Category>, IRemovingRepository<Guid>, IAddOrUpdateRepository<Guid, Category>
	{
		bool TryGet(Guid id, out Category category);
	}
}
