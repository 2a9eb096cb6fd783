/*
 * Applies name rules on top of CategoryRepository: names are required, trimmed and unique, and
 * uniqueness is checked by querying the repository's categories. Delete loads the category with
 * its applications and websites, unlinks them, then hands the id to the repository, which removes
 * it and raises CategoryRemoved. Update edits the Name of the entity returned by the repository in
 * place and calls no repository method to store it.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentExceptions;

namespace Tallarel.BusinessView.Categories
{
	public class CategoriesService : ICategoriesService
	{
		private readonly ICategoryRepository _categoryRepository;

		public CategoriesService(ICategoryRepository categoryRepository)
		{
			_categoryRepository = categoryRepository;
		}

		public void Add(Category newCategory)
		{
			Require.IsTrue<ArgumentException<Category>>(newCategory != null, () => new ArgumentException<Category>("Category name can't be empty"));
			Require.IsTrue<ArgumentException<Category>>(!string.IsNullOrEmpty(newCategory?.Name?.Trim()), () => new ArgumentException<Category>("Category name can't be empty"));

			Require.IsEmpty<Category, ArgumentException<Category>>(GetCategoriesByName(newCategory.Name), () => new ArgumentException<Category>("Category name must be unique"));

			// Stored trimmed, so "  Sales " is saved as "Sales".
			newCategory.Name = newCategory.Name.Trim();

			_categoryRepository.Add(newCategory);
		}

		public void Delete(Guid categoryId)
		{
			// Include loads both collections in the same query, so the loops below see every
			// linked application and website.
			var category = _categoryRepository.GetAll()
				.Include(c => c.Applications)
				.Include(c => c.Websites)
				.FirstOrDefault(c => c.Id == categoryId);
			Require.IsTrue<NotFoundException<Category>>(category != null, () => new NotFoundException<Category>("Category doesn't exist"));

			// Each linked application and website loses its Category reference before the category
			// is removed; ToList loops over a copy because clearing the reference can change the
			// collection being enumerated.
			if (category.Applications != null && category.Applications.Any())
			{
				foreach (var application in category.Applications.ToList())
				{
					application.Category = null;
				}

				category.Applications.Clear();
			}

			if (category.Websites != null && category.Websites.Any())
			{
				foreach (var website in category.Websites.ToList())
				{
					website.Category = null;
				}

				category.Websites.Clear();
			}
			
			_categoryRepository.Delete(categoryId);
		}

		public void Update(CategoryUpdater categoryUpdater)
		{
			var category = _categoryRepository.Get(categoryUpdater.Id);

			if (categoryUpdater.Name != category.Name)
			{
				Require.IsTrue<ArgumentException<Category>>(!string.IsNullOrEmpty(categoryUpdater.Name.NewValue?.Trim()), () => new ArgumentException<Category>("Category name can't be empty"));
				// The candidate name is trimmed before the uniqueness query, so it is compared in
				// the form it will be stored.
				Require.IsEmpty<Category, ArgumentException<Category>>(GetCategoriesByName(categoryUpdater.Name.NewValue.Trim()), () => new ArgumentException<Category>("Category name must be unique"));

				category.Name = categoryUpdater.Name.NewValue.Trim();
			}
		}

		/// <summary>
		/// Returns an unexecuted query that runs when the Require guard enumerates it.
		/// </summary>
		private IQueryable<Category> GetCategoriesByName(string name)
		{
			return _categoryRepository.GetAll().Where(category => category.Name == name);
		}
	}
}
