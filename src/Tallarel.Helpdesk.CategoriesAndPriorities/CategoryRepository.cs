/*
 * Manages helpdesk categories held in the categories-and-priorities context. It adds, reads,
 * filters, renames and deletes categories and switches which one is the default, raising a domain
 * event on the event bus after each change. Reads go straight to the context's Categories set and
 * are ordered by Id through one shared expression. Writes run their checks first, then change the
 * entity or the set, then trigger the event, so a failed check throws before anything changes or
 * is published. Update, Delete and SetCategoryAsDefault all find their target through Get(Guid),
 * which throws when the id is unknown.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents;
using Tallarel.Helpdesk.CategoriesAndPriorities.Exceptions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Exceptions;

namespace Tallarel.Helpdesk.CategoriesAndPriorities
{
    public class CategoryRepository
        : ICategoryRepository
    {
        /// <summary>
        /// Shared sort key that puts every list query in Id order. It is kept as an expression so a
        /// LINQ provider can translate it.
        /// </summary>
        private readonly Expression<Func<Category, Guid>> _defaultOrder = category => category.Id;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly ICategoriesAndPrioritiesContext _categoriesAndPrioritiesContext;

        /// <summary>
        /// Dependencies are stored as given; no null checks are made here.
        /// </summary>
        public CategoryRepository(
            ICategoriesAndPrioritiesContext categoriesAndPrioritiesContext,
            IEventBus eventBus,
            IOriginContext originContext)
        {
            _categoriesAndPrioritiesContext = categoriesAndPrioritiesContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }        

        public void Add(Category newCategory)
        {
            // This check has to run before the Trim call below, which would fail on a null name.
            Require
                .NotEmpty(newCategory.Name, () => new ArgumentNullException<Category>("category name is null or empty"));
            // Checking the trimmed copy makes a name made only of spaces fail with the same
            // exception.
            Require
                .NotEmpty(newCategory.Name.Trim(), () => new ArgumentNullException<Category>("category name is null or empty"));
            // Uniqueness compares the new name with each stored name by equality. The name is
            // stored untrimmed.
            Require
                .IsFalse(_categoriesAndPrioritiesContext.Categories.Any(c => c.Name == newCategory.Name), () => new ArgumentException<Category>($"category '{newCategory.Name}' already exist"));

            _categoriesAndPrioritiesContext.Categories.Add(newCategory);

            // Raised only after the category is in the set. Unlike the update and remove events,
            // this event carries no Origin.
            _eventBus.Trigger(new CategoryAdded
            {
                Id = newCategory.Id,
                Name = newCategory.Name
            });
        }

        public Category Get(Guid pkey)
        {
            // Find looks the category up by primary key. A null result becomes NotFoundException
            // instead of being returned, so callers never receive null.
            var category = _categoriesAndPrioritiesContext.Categories.Find(pkey);
            if (category == null)
                throw new NotFoundException<Category>(pkey);
            return category;
        }

        public IQueryable<Category> Get(System.Collections.Generic.IEnumerable<IFilter<Category>> filters)
        {
            var query = _categoriesAndPrioritiesContext.Categories
                .AsQueryable();

            // Each filter's expression is chained as another Where, so a category must match all
            // of them. An empty filter sequence leaves the query unfiltered.
            query = filters.Aggregate(query, (current, filter) => current.Where(filter.Filter));

            return
                query
                    .OrderBy(_defaultOrder);
        }

        public IOrderedQueryable<Category> GetAll()
        {
            return
                _categoriesAndPrioritiesContext.Categories
                    .OrderBy(_defaultOrder);
        }

        /// <summary>
        /// Single throws when no category is flagged Default or when more than one is, so this
        /// requires exactly one default.
        /// </summary>
        public Category Default => _categoriesAndPrioritiesContext.Categories.Single(category => category.Default);

        public void SetCategoryAsDefault(Guid categoryId)
        {
            var category = Get(categoryId);
            // SingleOrDefault yields null when no default exists and throws if two or more are
            // flagged.
            var oldDefaultCategory =
                _categoriesAndPrioritiesContext.Categories.SingleOrDefault(cat => cat.Default);

            if (oldDefaultCategory != null)
            {
                // The target is already the default, so return early and raise no events.
                if (oldDefaultCategory.Id.Equals(category.Id))
                    return;

                // The old flag is cleared first so that at most one default remains, and its own
                // CategoryUpdated reports the change. Example: switching from A to B raises an
                // update for A, then one for B.
                oldDefaultCategory.Default = false;
                _eventBus.Trigger(new CategoryUpdated
                {
                    Id = oldDefaultCategory.Id,
                    Origin = _originContext.Origin,
                    Name = oldDefaultCategory.Name
                });
            }

            category.Default = true;
            _eventBus.Trigger(new CategoryUpdated
            {
                Id = category.Id,
                Origin = _originContext.Origin,
                Name = category.Name
            });
        }

        public void Update(CategoryUpdater updater)
        {
            var category = Get(updater.Id);

            // Only a name change that the updater marks as needed is checked, applied and
            // published. Otherwise the call only confirms that the id exists.
            if (updater.Name.NeedsUpdate)
            {
                Require
                    .NotEmpty(updater.Name.NewValue, () => new ArgumentNullException<Category>("category name is null or empty"));
                Require
                    .NotEmpty(updater.Name.NewValue.Trim(), () => new ArgumentNullException<Category>("category name is null or empty"));
                // The query also covers the category being updated, so setting its current name
                // again is refused as a duplicate.
                Require
                    .IsFalse(_categoriesAndPrioritiesContext.Categories.Any(c => c.Name == updater.Name.NewValue), () => new ArgumentException<Category>($"category '{updater.Name.NewValue}' already exist"));

                category.Name = updater.Name.NewValue;

                _eventBus.Trigger(new CategoryUpdated
                {
                    Id = category.Id,
                    Origin = _originContext.Origin,
                    Name = category.Name
                });
            }
        }

        public void Delete(Guid pkey)
        {
            var category = Get(pkey);

            // The default category cannot be removed; another category must first be made default
            // through SetCategoryAsDefault.
            Require
                .IsFalse<CannotRemoveDefaultCategoryException>(category.Default);

            // The target is known not to be the default, so this requires some other category to
            // hold the flag. SingleOrDefault throws if several do.
            var defaultCategory =
                _categoriesAndPrioritiesContext.Categories.SingleOrDefault(c => c.Default);

            Require
                .NotEmpty<DefaultCategoryDoesNotExistException>(defaultCategory);

            _categoriesAndPrioritiesContext.Categories.Remove(category);

            _eventBus.Trigger(new CategoryRemoved
            {
                Id = category.Id,
                Origin = _originContext.Origin
            });
        }
    }
}
