/*
 * Keeps helpdesk priorities in the context's Priorities set and announces each change on the event
 * bus. Every write validates first, then changes the tracked set, then triggers an event, so
 * events follow applied changes. All events except PriorityAdded carry the current origin. Reads
 * return queries ordered by Order. One priority is expected to be flagged Default: Default and
 * Delete fail without one, and SetPriorityAsDefault moves the flag. No method here saves the
 * context.
 */
using Tallarel.Conditionals;
using Tallarel.Helpdesk.CategoriesAndPriorities.DomainEvents;
using Tallarel.Helpdesk.CategoriesAndPriorities.Exceptions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.PropertyUpdater;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.CategoriesAndPriorities
{
    public class PriorityRepository : IPriorityRepository
    {
        /// <summary>
        /// Kept as an expression tree rather than a delegate so OrderBy stays on IQueryable and the
        /// query provider can translate the sort. Both filtered and full reads use it.
        /// </summary>
        readonly System.Linq.Expressions.Expression<Func<Priority, Int32>> _defaultOrder = (priority) => priority.Order;
        readonly ICategoriesAndPrioritiesContext _categoriesAndPrioritiesContext;
        readonly IEventBus _eventBus;
        readonly IOriginContext _originContext;

        public PriorityRepository(
            ICategoriesAndPrioritiesContext categoriesAndPrioritiesContext,
            IEventBus eventBus,
            IOriginContext originContext)
        {
            _categoriesAndPrioritiesContext = categoriesAndPrioritiesContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void Add(Priority newPriority)
        {
            // The name is checked twice: first for null or empty, then after trimming, so a
            // whitespace-only name like "  " is refused too. The stored name itself is not
            // trimmed.
            Require.NotEmpty(newPriority.Name, () => new ArgumentNullException<Priority>("priority name is null or empty"));
            Require.NotEmpty(newPriority.Name.Trim(), () => new ArgumentNullException<Priority>("priority name is null or empty"));
            // Uniqueness is an exact equality test against existing names, and a clash throws
            // before anything is added.
            Require.IsFalse(_categoriesAndPrioritiesContext.Priorities.Any(c => c.Name == newPriority.Name),
                () => new ArgumentException<Priority>(string.Format("priority '{0}' already exist", newPriority.Name)));

            _categoriesAndPrioritiesContext.Priorities.Add(newPriority);
            // Added events carry only Id and Name, with no origin.
            _eventBus.Trigger(new PriorityAdded {Id = newPriority.Id, Name = newPriority.Name});
        }

        public Priority Get(Guid pkey)
        {
            // Find looks up by primary key, checking tracked entities before the database. A miss
            // becomes NotFoundException instead of null, which Update, Delete and
            // SetPriorityAsDefault rely on.
            var response = _categoriesAndPrioritiesContext.Priorities.Find(pkey);
            if (response == null)
            {
                throw new NotFoundException<Priority>(pkey);
            }
            return response;
        }

        public IQueryable<Priority> Get(IEnumerable<IFilter<Priority>> filters)
        {
            IQueryable<Priority> query = _categoriesAndPrioritiesContext.Priorities;
            // Each filter narrows the previous query: with filters f1 and f2 the result is
            // Priorities.Where(f1).Where(f2), and an empty sequence leaves the whole set.
            query = filters.Aggregate(query, (current, filter) => current.Where(filter.Filter));

            return query.OrderBy(_defaultOrder);
        }

        public IQueryable<Priority> Get(ISpecification<Priority> specification)
        {
            // Delegates to the filter overload, so specification reads get the same ordering.
            return Get(specification.AsEnumerableFilters());
        }

        public IOrderedQueryable<Priority> GetAll()
        {
            return _categoriesAndPrioritiesContext.Priorities.OrderBy(_defaultOrder);
        }

        public Priority Default
        {
            // Single throws when no priority, or more than one priority, is flagged Default.
            get { return _categoriesAndPrioritiesContext.Priorities.Single(priority => priority.Default); }
        }

        public void SetPriorityAsDefault(Guid priorityId)
        {
            // Resolving the target first means an unknown id throws before any flag is touched.
            var newDefaultPriority = Get(priorityId);
            // SingleOrDefault tolerates there being no current default but throws if several are
            // flagged.
            var defaultPriority = _categoriesAndPrioritiesContext.Priorities.SingleOrDefault(p => p.Default);

            if (defaultPriority != null)
            {
                // If the target is already the default, the method returns with no change and no
                // event.
                if (defaultPriority.Id.Equals(newDefaultPriority.Id))
                {
                    return;
                }
                // The old default is cleared and announced before the new one is set. A switch
                // therefore raises two PriorityUpdated events, and setting a default when none
                // existed raises one.
                defaultPriority.Default = false;
                _eventBus.Trigger(new PriorityUpdated
                {
                    Id = defaultPriority.Id,
                    Origin = _originContext.Origin,
                    Name = defaultPriority.Name
                });
            }

            newDefaultPriority.Default = true;
            _eventBus.Trigger(new PriorityUpdated
            {
                Id = newDefaultPriority.Id,
                Origin = _originContext.Origin,
                Name = newDefaultPriority.Name
            });
        }

        public void Update(PriorityUpdater updater)
        {
            var toUpdate = Get(updater.Id);

            // Only the name can change, under the same rules as Add. When Name.NeedsUpdate is
            // false, nothing changes and no event fires.
            if (updater.Name.NeedsUpdate)
            {
                Require.NotEmpty(updater.Name.NewValue, () => new ArgumentNullException<Priority>("priority name is null or empty"));
                Require.NotEmpty(updater.Name.NewValue.Trim(), () => new ArgumentNullException<Priority>("priority name is null or empty"));
                Require.IsFalse(_categoriesAndPrioritiesContext.Priorities.Any(c => c.Name == updater.Name.NewValue),
                    () => new ArgumentException<Priority>(string.Format("priority '{0}' already exist", updater.Name.NewValue)));

                toUpdate.Name = updater.Name.NewValue;
                _eventBus.Trigger(new PriorityUpdated { Id = toUpdate.Id, Origin = _originContext.Origin, Name = toUpdate.Name });
            }
        }

        public void Delete(Guid pkey)
        {
            var toRemove = Get(pkey);
            // The priority currently flagged as default can never be removed.
            Require.IsFalse<CannotRemoveDefaultPriorityException>(toRemove.Default);
            // A default priority must still exist before removal proceeds, and SingleOrDefault
            // throws if more than one is flagged.
            var remainingPriorities = _categoriesAndPrioritiesContext.Priorities.SingleOrDefault(priority => priority.Default);
            Require.NotEmpty<DefaultPriorityDoesNotExistException>(remainingPriorities);

            _categoriesAndPrioritiesContext.Priorities.Remove(toRemove);
            _eventBus.Trigger(new PriorityRemoved() { Id = toRemove.Id, Origin = _originContext.Origin });
        }
    }
}
