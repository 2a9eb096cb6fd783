/*
 * Keeps priorities in an Entity Framework set with soft deletion: Delete sets a Deleted flag, Get
 * and GetAll hide flagged rows, and the WithDeleted variants include them. Each mutating method
 * first validates, then changes tracked entities, then triggers a domain event stamped with the
 * current origin. No method here saves changes, so the context's owner must commit them. Default
 * and SetPriorityAsDefault use Single queries, so they expect no more than one priority flagged
 * Default.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.Priorities.DomainEvents;
using Tallarel.Helpdesk.Priorities.Exceptions;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Priority=Tallarel.Helpdesk.DomainModel.Priority;

namespace Tallarel.Helpdesk.Priorities
{
    public class PriorityRepository : IPriorityRepository, IPriorityRepositoryWithDeleted
    {
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly IPrioritiesContext _categoriesContext;

        public PriorityRepository(IPrioritiesContext categoriesContext, IEventBus eventBus, IOriginContext originContext)
        {
            _categoriesContext = categoriesContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public Priority Default
        {
            // Single throws when no priority is flagged Default or when several are. Deleted rows
            // are not filtered out here, but Delete refuses to flag the default one.
            get { return _categoriesContext.Priorities.Single(priority => priority.Default); }
        }

        public void Add(Priority newPriority)
        {
            Require
                .NotEmpty(newPriority.Name, () => new ArgumentNullException<Priority>("priority name is null or empty"));

            // This must run after the null/empty check, because Trim on a null name would throw.
            // It rejects whitespace-only names such as "  ", which trims to "".
            Require
                .NotEmpty(newPriority.Name.Trim(), () => new ArgumentNullException<Priority>("priority name is null or empty"));


            // Uniqueness is checked only among non-deleted priorities, so a deleted priority's
            // name can be reused. The untrimmed name is compared, so "Low" and "Low " both pass.
            Require
                .IsFalse(_categoriesContext.Priorities.Any(c => !c.Deleted && c.Name == newPriority.Name),
                    () => new ArgumentException<Priority>("priority '" + newPriority.Name + "' already exists"));

            _categoriesContext.Priorities.Add(newPriority);


            _eventBus.Trigger(new PriorityAdded(newPriority.Id, _originContext.Origin));
        }

        public void Delete(Guid pkey)
        {
            // Get throws NotFoundException for a missing or already deleted priority, so deleting
            // the same key twice fails the second time.
            var priorityToRemove = Get(pkey);
            // The default priority cannot be deleted; another priority must be made default first.
            Require.IsFalse<CannotRemoveDefaultPriorityException>(priorityToRemove.Default);
            priorityToRemove.Deleted = true;
            _eventBus.Trigger(new PriorityRemoved(priorityToRemove.Id, _originContext.Origin));
        }

        public Priority Get(Guid pkey)

        {
            var priority = _categoriesContext.Priorities.Find(pkey);
            // A soft-deleted priority is reported as not found, the same as a missing one.
            if (priority == null || priority.Deleted)
            {
                throw new NotFoundException<Priority>(pkey);
            }
            return priority;
        }

        public Priority GetWithDeleted(Guid pkey)
        {
            // Deleted priorities are returned; only a key with no row throws.
            var priority = _categoriesContext.Priorities.Find(pkey);
            if (priority == null)
            {
                throw new NotFoundException<Priority>(pkey);
            }
            return priority;
        }

        public IQueryable<Priority> GetAll()
        {
            // The query is deferred, so filters that callers add still run in the database.
            return _categoriesContext.Priorities.Where(p => !p.Deleted);
        }

        public IQueryable<Priority> GetAllWithDeleted()
        {
            return _categoriesContext.Priorities;
        }

        public void SetPriorityAsDefault(Guid priorityId)
        {
            var newDefault = Get(priorityId);
            Require.IsFalse<ArgumentException<Priority>>(newDefault.Deleted, () => new ArgumentException<Priority>("Priority deleted"));
            // SingleOrDefault returns null when no priority is default yet, and it throws if more
            // than one is flagged.
            var previousDefault = _categoriesContext.Priorities.SingleOrDefault(p => p.Default);
            if (previousDefault != null)
            {
                //No change needed
                if (previousDefault.Id.Equals(newDefault.Id))
                {
                    // Returning here skips both events when the priority is already the default.
                    return;
                }

                // The old flag is cleared before the new one is set, so only one priority ends up
                // flagged. The previous default's PriorityUpdated event fires before the new
                // default's.
                previousDefault.Default = false;
                _eventBus.Trigger(new PriorityUpdated(previousDefault.Id, _originContext.Origin));
            }

            newDefault.Default = true;
            _eventBus.Trigger(new PriorityUpdated(newDefault.Id, _originContext.Origin));
        }

        public void Update(PriorityUpdater updater)
        {
            var priority = Get(updater.Id);
            var priorityId = priority.Id;
            Require
                .NotEmpty(updater.Name, () => new ArgumentNullException<Priority>("priority name is null or empty"));

            Require
                .NotEmpty(updater.Name.Trim(), () => new ArgumentNullException<Priority>("priority name is null or empty"));


            // Excluding the priority's own Id lets a rename to its current name pass. For example,
            // renaming "High" to "High" succeeds, while renaming it to another live priority's
            // name throws.
            Require
                .IsFalse(_categoriesContext.Priorities.Any(c => !c.Deleted && c.Id != priorityId && c.Name == updater.Name),
                    () => new ArgumentException<Priority>("priority '" + updater.Name + "' already exists"));
            priority.Name = updater.Name;
            _eventBus.Trigger(new PriorityUpdated(priority.Id, _originContext.Origin));
        }
    }
}
