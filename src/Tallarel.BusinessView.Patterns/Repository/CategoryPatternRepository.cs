/*
 * Stores and reads category patterns directly through the context's set and leaves saving to the
 * caller's unit of work. Add only queues the entity, and Get fails with NotFoundException when no
 * row has the key. GetAll returns the queryable set unfiltered. UnlinkFromCategory clears a
 * pattern's category reference on the tracked entity, and the change is written on the next save.
 */
using System;
using System.Linq;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.BusinessView.Patterns.Context;
using Tallarel.BusinessView.Patterns.Repository;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Patterns.Repository
{
    public class CategoryPatternRepository : ICategoryPatternRepository
    {
        private readonly ICategoryPatternContext _categoryPatternContext;

        public CategoryPatternRepository(ICategoryPatternContext categoryPatternContext)
        {
            _categoryPatternContext = categoryPatternContext;
        }

        public void Add(CategoryPattern newEntity)
        {
            _categoryPatternContext.CategoryPatterns.Add(newEntity);
        }

        public CategoryPattern Get(Guid pkey)
        {
            var categoryPattern = _categoryPatternContext.CategoryPatterns.SingleOrDefault(x => x.Id == pkey);
            // The factory supplies the NotFoundException for a missing key, so callers such as
            // WebsitePatternRepository.AddOrUpdate use the result without a null check.
            Require.NotEmpty(categoryPattern, () => new NotFoundException<CategoryPattern>());
            return categoryPattern;
        }

        public IQueryable<CategoryPattern> GetAll()
        {
            return _categoryPatternContext.CategoryPatterns;
        }

        public void UnlinkFromCategory(Guid domainEventCategoryId)
        {
            // SingleOrDefault throws if more than one pattern points at the category; when none
            // does, nothing changes.
            var categoryPattern = _categoryPatternContext.CategoryPatterns.SingleOrDefault(x => x.CategoryId == domainEventCategoryId);
            if (categoryPattern != null)
            {
                categoryPattern.CategoryId = null;
            }
        }
    }
}
