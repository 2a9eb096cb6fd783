using System.Linq;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.HelpDesk.App.Extensions.Categories
{
    /// <summary>
    /// Extension methods on top of the category repository itself.
    /// </summary>
    public static class CategoryRepositoryExtensions
    {
        /// <summary>
        /// Returns the categories available in anonymous links.
        /// </summary>
        /// <param name="categoryRepository">The category repository.</param>
        /// <returns>
        /// The categories.
        /// </returns>
        public static IQueryable<Category> GetAnonymousCategories(this ICategoryRepository categoryRepository)
            => categoryRepository
               .GetAll()
               .Where(c => c.AvailableForAnonymousTicket)
               .OrderBy(c => c.Id); // NOTE: the original order is sporadic and we need this to be constant

        /// <summary>
        /// Returns the default category.
        /// </summary>
        /// <param name="categoryRepository">The category repository.</param>
        /// <returns>
        /// The category.
        /// </returns>
        public static IQueryable<Category> GetDefaultCategory(this ICategoryRepository categoryRepository)
            => categoryRepository.GetAll().Where(c => c.Default);
    }
}
