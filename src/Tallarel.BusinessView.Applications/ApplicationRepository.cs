/*
 * Loads and changes Application entities through the application context. After each category or
 * productivity change it raises a domain event on the event bus carrying the application id, the
 * old and new values and the origin taken from the origin context. The update methods first call
 * TryGet, which eagerly loads Category and Exceptions and throws NotFoundException for an unknown
 * id. A missing application therefore stops the update before anything is changed. No method here
 * calls a save. Add and AddRange only stage entities, and updates only alter the loaded instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.Applications.DomainEvents;
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Applications
{
    using Application = Tallarel.BusinessView.DomainModel.Applications.Application;
    public class ApplicationRepository : IApplicationRepository
    {
        private readonly IApplicationContext _applicationContext;
        private readonly ICategoryRepository _categoryRepository;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;

        public ApplicationRepository(IApplicationContext applicationContext, ICategoryRepository categoryRepository, IEventBus eventBus, IOriginContext originContext)
        {
            _applicationContext = applicationContext;
            _categoryRepository = categoryRepository;
            _eventBus = eventBus;
            _originContext = originContext;
        }
        public void Add(Application newEntity)
        {
            _applicationContext.Applications.Add(newEntity);
        }
        public Application Get(int pkey)
        {
            // Returns null when no row has this id, and SingleOrDefault throws if more than one
            // does. Unlike TryGet, it does not load Category or Exceptions.
            return _applicationContext.Applications.SingleOrDefault(application => application.Id == pkey);
        }
        public IQueryable<Application> GetAll()
        {
            // Returns the set itself, so callers can keep composing queries that run in the store.
            return _applicationContext.Applications;
        }

        public void SetCategoryToNull(int id)
        {
            // The boolean result is ignored because TryGet throws rather than returning false,
            // which guarantees application is non-null below.
            TryGet(id, out Application application);
            // Captured before clearing so the event reports the previous category id, which may
            // itself already be null.
            var oldCategory = application.CategoryId;
            application.Category = null;
            // Both the navigation property and the foreign key are cleared so they stay consistent
            // on the loaded entity.
            application.CategoryId = null;

            _eventBus.Trigger(new ApplicationCategoryChanged(application.Id, oldCategory, null, _originContext.Origin));
        }

        public bool TryGet(int id, out Application application)
        {
            // Category and Exceptions are included so callers receive them populated without
            // further queries.
            application = _applicationContext.Applications.Include(x => x.Category).Include(x => x.Exceptions).SingleOrDefault(x => x.Id == id);

            if (application == null)
            {
                // This is the only failure path, so TryGet never returns false.
                throw new NotFoundException<Application>(id);
            }

            return true;
        }

        public void UpdateCategory(int id, Guid categoryId)
        {
            TryGet(id, out Application application);
            _categoryRepository.TryGet(categoryId, out Category category);
            // Read before reassignment so the event can carry the old and new ids.
            var oldCategoryId = application.CategoryId;
            application.Category = category;
            application.CategoryId = category.Id;

            _eventBus.Trigger(new ApplicationCategoryChanged(application.Id, oldCategoryId, category.Id, _originContext.Origin));
        }

        public void UpdateProductivityType(int id, ProductivityLevel productivityType)
        {
            TryGet(id, out Application application);
            // Captured before the overwrite. The event is raised even when the new level equals
            // the old one.
            var oldProductivity = application.Productivity;
            application.Productivity = productivityType;

            _eventBus.Trigger(new ApplicationProductivityChanged(application.Id, oldProductivity, productivityType, _originContext.Origin));
        }

        public void AddRange(IEnumerable<Application> newEntities)
        {
            // An empty input skips the context call entirely.
            if (newEntities.Any())
            {
                _applicationContext.Applications.AddRange(newEntities);
            }
        }
    }
}
