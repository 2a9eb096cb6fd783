/*
 * Stores application patterns in an Entity Framework context, identified by the combination of
 * company, original file name and product name. AddOrUpdate inserts a new pattern or updates the
 * category link and productivity level of a matching one, and it resolves the category pattern
 * through the category pattern repository. Nothing here calls SaveChanges, so callers must commit
 * through a unit of work afterwards, as DefaultCategoryService does. GetByIndex reads a single
 * pattern untracked, with its category pattern loaded.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DomainModel.Pattern;
using Tallarel.BusinessView.Patterns.Context;
using Tallarel.BusinessView.Patterns.Model.Dto;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Patterns.Repository
{
    public class ApplicationPatternRepository : IApplicationPatternRepository
    {
        private readonly IApplicationPatternContext _applicationPatternContext;
        private readonly ICategoryPatternRepository _categoryPatternRepository;

        public ApplicationPatternRepository(IApplicationPatternContext applicationPatternContext,
            ICategoryPatternRepository categoryPatternRepository)
        {
            _applicationPatternContext = applicationPatternContext;
            _categoryPatternRepository = categoryPatternRepository;
        }

        /// <summary>
        /// Being an explicit interface implementation, it can be called only through
        /// IAddOrUpdateRepository. SingleOrDefault throws if more than one stored row shares the
        /// same company, file name and product.
        /// </summary>
        Guid IAddOrUpdateRepository<Guid, ApplicationPattern>.AddOrUpdate(ApplicationPattern entity)
        {
            var existing =
                _applicationPatternContext.ApplicationPatterns.SingleOrDefault(x => x.Company == entity.Company &&
                                                                                    x.OriginalFileName ==
                                                                                    entity.OriginalFileName &&
                                                                                    x.ProductName ==
                                                                                    entity.ProductName);
            if (existing == null)
            {
                // A new entity gets its navigation property filled from the repository when an id
                // is given, so the link is in place before the entity is added.
                entity.CategoryPattern = entity.CategoryPatternId.HasValue
                    ? _categoryPatternRepository.Get(entity.CategoryPatternId.Value)
                    : null;
                var result = _applicationPatternContext.ApplicationPatterns.Add(entity);
                return result.Id;
            }

            // On update, only the category link and the productivity level are copied. The three
            // identifying fields already match because they were used to find the row.
            if (entity.CategoryPatternId.HasValue)
            {
                existing.CategoryPattern = _categoryPatternRepository.Get(entity.CategoryPatternId.Value);
                existing.CategoryPatternId = entity.CategoryPatternId;
            }
            else
            {
                // Clearing the foreign key and navigation property drops the category link when the
                // new data has none.
                existing.CategoryPattern = null;
                existing.CategoryPatternId = null;
            }

            existing.DefaultProductivityLevel = entity.DefaultProductivityLevel;
            return existing.Id;
        }
        public IQueryable<ApplicationPattern> GetAll()
        {
            return _applicationPatternContext.ApplicationPatterns.AsQueryable();
        }
        
        /// <summary>
        /// AsNoTracking means that changes made to the returned entity are not saved. Include loads
        /// CategoryPattern, which PatternService reads directly. It returns null when no pattern
        /// matches and throws if more than one does.
        /// </summary>
        public ApplicationPattern GetByIndex(ApplicationPatternIndexDto applicationPatternIndexDto)
        {
            return _applicationPatternContext.ApplicationPatterns.Include(x => x.CategoryPattern).AsNoTracking()
                .SingleOrDefault(x => x.ProductName == applicationPatternIndexDto.ProductName &&
                                      x.OriginalFileName == applicationPatternIndexDto.OriginalFileName &&
                                      x.Company == applicationPatternIndexDto.Company);
        }
    }
}
