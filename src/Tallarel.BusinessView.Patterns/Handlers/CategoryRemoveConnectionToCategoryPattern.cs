/*
 * Reacts to a CategoryRemoved event by clearing the category link on the category pattern that
 * points at that category, then saving through the unit of work. The repository changes only the
 * tracked entity, so the change is written to the database by the SaveChanges call that follows.
 */
using Tallarel.BusinessView.Categories.DomainEvents;
using Tallarel.BusinessView.Patterns.Repository;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Patterns.Handlers
{
    public class CategoryRemoveConnectionToCategoryPattern : IHandle<CategoryRemoved>
    {
        private readonly ICategoryPatternRepository _categoryPatternRepository;
        private readonly IUnitOfWork _unitOfWork;

        public CategoryRemoveConnectionToCategoryPattern(ICategoryPatternRepository categoryPatternRepository, IUnitOfWork unitOfWork)
        {
            _categoryPatternRepository = categoryPatternRepository;
            _unitOfWork = unitOfWork;
        }

        public void Handle(CategoryRemoved domainEvent)
        {
            _categoryPatternRepository.UnlinkFromCategory(domainEvent.CategoryId);
            // Must come after the unlink, because the repository does not save on its own and the
            // cleared link would otherwise never be stored.
            _unitOfWork.SaveChanges();
        }
    }
}
