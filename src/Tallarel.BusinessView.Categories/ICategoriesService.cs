/*
 * Category operations implemented by CategoriesService, which validates names before calling the
 * repository.
 */
using System;

namespace Tallarel.BusinessView.Categories
{
	public interface ICategoriesService
	{
		void Add(DomainModel.Categories.Category newCategory);

		void Update(CategoryUpdater categoryUpdater);

		void Delete(Guid categoryId);
	}
}
