/*
 * Deletes a category only after confirming that it is not the default one and that no unclosed
 * ticket or article still uses it.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.Categories.Exceptions;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Application.Categories
{
    public class CategoryRemovalService : ICategoryRemovalService
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ICategoryUsagesService _categoryUsagesService;

        public CategoryRemovalService(ICategoryRepository categoryRepository,
            ICategoryUsagesService categoryUsagesService)
        {
            _categoryRepository = categoryRepository;
            _categoryUsagesService = categoryUsagesService;
        }

        /// <summary>
        /// Checks run in this order: default flag, unclosed tickets, articles. The first failing
        /// check throws, and nothing is deleted. Automations and ticket assignments are not checked
        /// here.
        /// </summary>
        public void RemoveCategory(System.Guid categoryId)
        {
            var category = _categoryRepository.Get(categoryId);
            Require.IsFalse<CannotRemoveDefaultCategoryException>(category.Default);

            var usedByUnclosedTicketsCategories = _categoryUsagesService.GetUnclosedTicketsWithCategoryUsage(categoryId);
            // The exception is built through a factory and lists the subjects of the blocking
            // tickets.
            Require.IsEmpty(usedByUnclosedTicketsCategories,
                            () => new CannotRemoveException<DomainModel.Tickets.Ticket>(usedByUnclosedTicketsCategories,
                                                                      c => c.Subject));

            var usedByArticleCategories = _categoryUsagesService.GetArticlesWithCategoryUsage(categoryId);
            // Blocking articles are reported by title.
            Require.IsEmpty(usedByArticleCategories,
                            () => new CannotRemoveException<DomainModel.Articles.Article>(usedByArticleCategories,
                                                                    a => a.Title));

            _categoryRepository.Delete(categoryId);
        }
    }
}
