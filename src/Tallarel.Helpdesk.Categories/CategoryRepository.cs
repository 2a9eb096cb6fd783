/*
 * Stores and looks up helpdesk categories through an Entity Framework context, treating removal as
 * a soft delete that sets a Deleted flag instead of removing rows. Lookups and listings hide
 * deleted categories unless a WithDeleted member is used. Each mutating method changes only
 * tracked entities and then raises a domain event on the event bus, tagged with the current
 * origin; the repository itself never saves the context. Name uniqueness among live categories, a
 * single default category, and the rule that the default category can't have restricted visibility
 * are enforced here.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Vision.Web.PropertyUpdater;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Categories
{
    public class CategoryRepository : ICategoryRepository, ICategoryRepositoryWithDeleted
    {
        private readonly ICategoriesContext _categoriesContext;

        private readonly HelpDesk.Domain.IEventBus _eventBus;

        private readonly HelpDesk.Domain.IOriginContext _originContext;

        /// <summary>
        /// Sort key for the interface GetAll listing, which orders live categories by their Guid Id
        /// so the result has a stable order.
        /// </summary>
        private readonly System.Linq.Expressions.Expression<Func<Category, Guid>> _defaultOrder = category => category.Id;

        public CategoryRepository(ICategoriesContext categoriesContext, HelpDesk.Domain.IEventBus eventBus,
            HelpDesk.Domain.IOriginContext originContext)
        {
            _categoriesContext = categoriesContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        /// <summary>
        /// Current default category with its Label loaded, or null if there is none;
        /// SingleOrDefault throws if more than one category is flagged as default, so
        /// SetCategoryAsDefault must keep at most one.
        /// </summary>
        public Category Default =>
            _categoriesContext.Categories
                .Include(x => x.Label)
                .SingleOrDefault(category => category.Default);

        public void Add(Category newCategory)
        {
            // This check runs before Trim so that it handles null and empty names; the second
            // check then rejects names made only of whitespace, such as "   ".
            Require.NotEmpty(newCategory.Name,
                () => new ArgumentNullException<Category>("category name is null or empty",
                    default(ExceptionType)));
            Require.NotEmpty(newCategory.Name.Trim(),
                () => new ArgumentNullException<Category>("category name is null or empty",
                    default(ExceptionType)));
            // Only live categories are compared, so a deleted category's name can be reused; the
            // name is compared as given, untrimmed, so "Support " and "Support" don't match here.
            Require.IsFalse(_categoriesContext.Categories.Any(c => !c.Deleted && c.Name == newCategory.Name),
                () => new ArgumentException<Category>($"category '{newCategory.Name}' already exists",
                    default(ExceptionType)));

            // The category is only added to the context; the CategoryAdded event carries whatever
            // Id the entity already holds at this point.
            _categoriesContext.Categories.Add(newCategory);
            _eventBus.Trigger(new CategoryAdded(newCategory.Id, _originContext.Origin));
        }

        /// <summary>
        /// Soft delete: Get throws NotFoundException for an unknown or already deleted id, so
        /// deleting twice fails, and the row stays reachable through GetWithDeleted.
        /// </summary>
        public void Delete(Guid pkey)
        {
            var categoryForDelete = Get(pkey);
            categoryForDelete.Deleted = true;

            _eventBus.Trigger(new CategoryRemoved(categoryForDelete.Id, _originContext.Origin));
        }

        /// <summary>
        /// Find may return an entity the context already tracks without querying; a deleted
        /// category is reported as not found.
        /// </summary>
        public Category Get(Guid pKey)
        {
            var category = _categoriesContext.Categories.Find(pKey);
            if (category == null || category.Deleted)
            {
                throw new NotFoundException<Category>(pKey);
            }

            return category;
        }

        /// <summary>
        /// Same rule as Get, but it always runs an asynchronous query instead of using Find.
        /// </summary>
        public async Task<Category> GetAsync(Guid pKey)
        {
            var category = await _categoriesContext.Categories.FirstOrDefaultAsync(x => x.Id == pKey);
            if (category == null || category.Deleted)
            {
                throw new NotFoundException<Category>(pKey);
            }

            return category;
        }

        /// <summary>
        /// Like Get but also returns deleted categories; only a missing id throws.
        /// </summary>
        public Category GetWithDeleted(Guid pKey)
        {
            var category = _categoriesContext.Categories.Find(pKey);
            if (category == null)
            {
                throw new NotFoundException<Category>(pKey);
            }

            return category;
        }

        /// <summary>
        /// Explicit interface implementation, so callers reach it only through
        /// IReadingAllRepository; it filters out deleted categories and orders by _defaultOrder.
        /// </summary>
        IQueryable<Category> IReadingAllRepository<Guid, Category>.GetAll()
        {
            return GetAllWithDeleted().Where(c => !c.Deleted).OrderBy(_defaultOrder);
        }

        /// <summary>
        /// Every category, deleted ones included, with Label eager-loaded and no ordering; GetAll
        /// builds on this query.
        /// </summary>
        public IQueryable<Category> GetAllWithDeleted()
        {
            return _categoriesContext.Categories.Include(x => x.Label);
        }

        /// <summary>
        /// Counts live categories in the given folder, or at root level when folder is null, rather
        /// than reading any Order value; for example, a folder holding three live categories and
        /// one deleted category yields 3.
        /// </summary>
        public int GetMaxOrder(CategoryFolder categoryFolder = null)
        {
            return categoryFolder == null
                ? _categoriesContext.Categories.Count(x => !x.Deleted && x.CategoryFolder == null)
                : _categoriesContext.Categories.Count(x => !x.Deleted && x.CategoryFolder.Id == categoryFolder.Id);
        }

        /// <summary>
        /// Re-parents each category in the folder to the folder's own parent, which moves them to
        /// the root when Parent is null; Order values are left unchanged and no events are raised.
        /// </summary>
        public void MoveChildrenToParent(CategoryFolder parentCategoryFolder)
        {
            foreach (var category in parentCategoryFolder.Categories)
            {
                category.CategoryFolder = parentCategoryFolder.Parent;
            }
        }

        /// <summary>
        /// Get throws for a missing or deleted id before anything is changed.
        /// </summary>
        public void SetCategoryAsDefault(Guid categoryId)
        {
            var category = Get(categoryId);
            var prevDefaultCategory = Default;
            if (prevDefaultCategory != null)
            {
                // Making the current default the default again returns early, so no event is
                // raised.
                if (prevDefaultCategory.Id.Equals(category.Id))
                {
                    return;
                }

                // The previous default is cleared first, so Default's SingleOrDefault keeps
                // finding at most one.
                prevDefaultCategory.Default = false;
                _eventBus.Trigger(new CategoryUpdated(prevDefaultCategory.Id, _originContext.Origin));
            }

            // The default category must not have restricted visibility (Update refuses to set it),
            // so both flags are cleared here.
            category.Default = true;
            category.RestrictedVisibilityForTickets = false;
            category.RestrictedVisibilityForArticles = false;
            _eventBus.Trigger(new CategoryUpdated(category.Id, _originContext.Origin));
        }

        /// <summary>
        /// Applies only the fields whose NeedsUpdate flag is set; Get throws first for an unknown
        /// or deleted id. A validation failure throws partway through, after earlier fields may
        /// already have been changed on the tracked entity.
        /// </summary>
        public void Update(CategoryUpdater updater)
        {
            var category = Get(updater.Id);

            if (updater.Name.NeedsUpdate)
            {
                Require.NotEmpty(updater.Name.NewValue,
                    () => new ArgumentNullException<Category>("category name is null or empty",
                        default(ExceptionType)));
                Require.NotEmpty(updater.Name.NewValue.Trim(),
                    () => new ArgumentNullException<Category>("category name is null or empty",
                        default(ExceptionType)));
                // The duplicate check is skipped when the new name exactly equals the current
                // name, so resubmitting an unchanged name doesn't clash with the category itself.
                Require.IsFalse(
                    !category.Name.Equals(updater.Name.NewValue) &&
                    _categoriesContext.Categories.Any(c => !c.Deleted && c.Name == updater.Name
                        .NewValue),
                    () => new ArgumentException<Category>($"category '{updater.Name.NewValue}' already exists",
                        default(ExceptionType)));
                category.Name = updater.Name.NewValue;
            }

            if (updater.Description.NeedsUpdate)
            {
                category.Description = updater.Description.NewValue;
            }

            // Sets both the navigation property and its foreign key Id so they stay consistent; a
            // null template clears both.
            if (updater.ApprovalTemplate.NeedsUpdate)
            {
                var oldApprovalTemplate = category.ApprovalTemplate;
                var newApprovalTemplate = updater.ApprovalTemplate.NewValue;
                if (newApprovalTemplate == null)
                {
                    category.ApprovalTemplate = null;
                    category.ApprovalTemplateId = null;
                }
                else
                {
                    category.ApprovalTemplate = newApprovalTemplate;
                    category.ApprovalTemplateId = newApprovalTemplate.Id;
                }
            }

            if (updater.Label.NeedsUpdate)
            {
                var oldLabel = category.Label;

                category.Label = updater.Label.NewValue;
            }

            if (updater.CustomFieldForm.NeedsUpdate)
            {
                var oldCustomFieldForm = category.CustomFieldForm;

                category.CustomFieldForm = updater.CustomFieldForm.NewValue;
            }

            if (updater.CategoryFolder.NeedsUpdate)
            {
                // The null-conditional Ids compare equal when both are null, so moving from root
                // to root does nothing; updater.Order is applied only when the folder really
                // changes.
                if (category.CategoryFolder?.Id != updater.CategoryFolder.NewValue?.Id)
                {
                    category.CategoryFolder = updater.CategoryFolder.NewValue;
                    category.Order = updater.Order;
                }
            }
            
            #region Visibility
            
            // The ticket visibility flag is handled before the ticket group list, so an update
            // that both enables restriction and sets groups passes the group check below, while
            // disabling restriction and sending groups in the same update is rejected there.
            if (updater.RestrictedVisibilityForTickets.NeedsUpdate)
            {
                if (updater.RestrictedVisibilityForTickets.NewValue == true)
                {
                    Require.IsFalse(category.Default,
                        () => new ArgumentException<Category>("The default category can't have restricted visibility",
                            default(ExceptionType)));
                }

                category.RestrictedVisibilityForTickets = updater.RestrictedVisibilityForTickets.NewValue;
                // Turning restriction off drops the group list.
                if (!category.RestrictedVisibilityForTickets)
                {
                    category.TicketCategoryVisibleForGroups = null;
                }
            }

            // A non-empty group list requires restricted ticket visibility; a null or empty list
            // is accepted in every case.
            if (updater.TicketCategoryVisibleForGroups.NeedsUpdate)
            {
                if (updater.TicketCategoryVisibleForGroups.NewValue?.Length > 0)
                {
                    Require.IsTrue(category.RestrictedVisibilityForTickets,
                        () => new ArgumentException<Category>(
                            "List of groups can be set to a category with restricted visibility for tickets",
                            default(ExceptionType)));
                }

                var existedGroup = category.TicketCategoryVisibleForGroups?.ToList() ?? new List<UserGroup>();
                var newGroups = updater.TicketCategoryVisibleForGroups.NewValue?.ToList() ?? new List<UserGroup>();

                // With no current groups, the collection is simply replaced by the new list.
                if (existedGroup.Count == 0)
                {
                    category.TicketCategoryVisibleForGroups = newGroups;
                }
                else
                {
                    // Groups are compared by Id as sets: the collection is cleared and refilled
                    // only when some Id is on one side but not the other. For example, current
                    // {A,B} and new {B,A} leave it untouched, while new {A} clears it and re-adds
                    // A.
                    if (existedGroup.Any(g => newGroups.All(x => x.Id != g.Id)) ||
                        newGroups.Any(g => existedGroup.All(x => x.Id != g.Id)))
                    {
                        category.TicketCategoryVisibleForGroups?.Clear();

                        foreach (var group in newGroups)
                        {
                            category.TicketCategoryVisibleForGroups?.Add(group);
                        }
                    }
                }
            }

            // The same rules as the ticket visibility block above, applied to articles.
            if (updater.RestrictedVisibilityForArticles.NeedsUpdate)
            {
                if (updater.RestrictedVisibilityForArticles.NewValue == true)
                {
                    Require.IsFalse(category.Default,
                        () => new ArgumentException<Category>("The default category can't have restricted visibility",
                            default(ExceptionType)));
                }

                category.RestrictedVisibilityForArticles = updater.RestrictedVisibilityForArticles.NewValue;
                if (!category.RestrictedVisibilityForArticles)
                {
                    category.ArticleCategoryVisibleForGroups = null;
                }
            }

            if (updater.ArticleCategoryVisibleForGroups.NeedsUpdate)
            {
                if (updater.ArticleCategoryVisibleForGroups.NewValue?.Length > 0)
                {
                    Require.IsTrue(category.RestrictedVisibilityForArticles,
                        () => new ArgumentException<Category>(
                            "List of groups can be set to a category with restricted visibility for articles",
                            default(ExceptionType)));
                }

                var existedGroup = category.ArticleCategoryVisibleForGroups?.ToList() ?? new List<UserGroup>();
                var newGroups = updater.ArticleCategoryVisibleForGroups.NewValue?.ToList() ?? new List<UserGroup>();

                if (existedGroup.Count == 0)
                {
                    category.ArticleCategoryVisibleForGroups = newGroups;
                }
                else
                {
                    if (existedGroup.Any(g => newGroups.All(x => x.Id != g.Id)) ||
                        newGroups.Any(g => existedGroup.All(x => x.Id != g.Id)))
                    {
                        category.ArticleCategoryVisibleForGroups?.Clear();

                        foreach (var group in newGroups)
                        {
                            category.ArticleCategoryVisibleForGroups?.Add(group);
                        }
                    }
                }
            }
            #endregion

            // Raises one CategoryUpdated event if any field was flagged, even when the values
            // ended up unchanged, such as an unchanged folder; updater.Order on its own is not in
            // this list.
            if (updater.Label.NeedsUpdate || updater.Name.NeedsUpdate || updater.Description.NeedsUpdate ||
                updater.CustomFieldForm.NeedsUpdate || updater.CategoryFolder.NeedsUpdate ||
                updater.ApprovalTemplate.NeedsUpdate ||
                updater.RestrictedVisibilityForTickets.NeedsUpdate ||
                updater.TicketCategoryVisibleForGroups.NeedsUpdate ||
                updater.RestrictedVisibilityForArticles.NeedsUpdate ||
                updater.ArticleCategoryVisibleForGroups.NeedsUpdate)
            {
                _eventBus.Trigger(new CategoryUpdated(category.Id, _originContext.Origin));
            }
        }
    }
}
