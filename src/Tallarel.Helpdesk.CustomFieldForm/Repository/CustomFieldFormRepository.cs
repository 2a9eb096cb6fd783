/*
 * Provides data access for custom field forms over ICustomFieldFormContext. Each write method
 * raises a domain event on the event bus, and every event carries the current origin. Reads hide
 * soft-deleted forms. Adds and removals are only staged on the context, because no method here
 * calls a save. Deleting a form flags the form itself but removes its items outright.
 */
using System;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFieldForm.Context;
using Tallarel.Helpdesk.CustomFieldForm.DomainEvents;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.Helpdesk.CustomFieldForm.Repository
{
    public class CustomFieldFormRepository : ICustomFieldFormRepository
    {
        private readonly ICustomFieldFormContext _customFieldContext;
        private readonly IEventBus _eventBus;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IOriginContext _origin;

        public CustomFieldFormRepository(
            ICustomFieldFormContext context,
            IEventBus eventBus,
            IOriginContext origin,
            IDateTimeProvider dateTimeProvider)
        {
            _customFieldContext = context;
            _eventBus = eventBus;
            _origin = origin;
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// A null entity throws before anything is staged. The event reads Id from the argument
        /// before any save, so it carries whatever Id the entity holds at this point.
        /// </summary>
        public DomainModel.CustomFieldForms.CustomFieldForm Add(DomainModel.CustomFieldForms.CustomFieldForm newCustomFieldFormEntity)
        {
            Require.NotEmpty(
                newCustomFieldFormEntity,
                () => new ArgumentNullException<DomainModel.CustomFieldForms.CustomFieldForm>("entity is null"));

            var entity = _customFieldContext.CustomFieldForms.Add(newCustomFieldFormEntity);
            _eventBus.Trigger(new CustomFieldFormAdded(_origin.Origin, newCustomFieldFormEntity.Id));

            return entity;
        }

        public void Delete(DomainModel.CustomFieldForms.CustomFieldForm entity)
        {
            // One UTC timestamp and the origin user mark the form deleted. The user is null when
            // there is no origin.
            var now = _dateTimeProvider.UtcNow();

            entity.Delete(now, _origin.Origin?.User);

            // ToArray takes a snapshot of Items, because removing an item from the context can
            // also change the form's Items collection while it is being enumerated.
            foreach (var item in entity.Items.ToArray())
            {
                _customFieldContext.CustomFieldFormItems.Remove(item);
            }

            _eventBus.Trigger(new CustomFieldFormDeleted(_origin.Origin, entity.Id));
        }

        /// <summary>
        /// Removes a single item without raising any event and without touching its parent form.
        /// </summary>
        public void Delete(DomainModel.CustomFieldForms.CustomFieldFormItem entity)
        {
            _customFieldContext.CustomFieldFormItems.Remove(entity);
        }

        /// <summary>
        /// Only raises the updated event and returns the entity as passed. Nothing is attached to
        /// the context or changed here.
        /// </summary>
        public DomainModel.CustomFieldForms.CustomFieldForm Update(DomainModel.CustomFieldForms.CustomFieldForm entity)
        {
            _eventBus.Trigger(new CustomFieldFormUpdated(_origin.Origin, entity.Id));

            return entity;
        }

        /// <summary>
        /// Loads a form together with its Categories and Items. A missing form and a soft-deleted
        /// one both raise NotFoundException. SingleOrDefault throws if more than one row matches
        /// the Id.
        /// </summary>
        public DomainModel.CustomFieldForms.CustomFieldForm Get(Guid pkey)
        {
            var entity = _customFieldContext.CustomFieldForms
                .Include(x => x.Categories)
                .Include(x => x.Items)
                .SingleOrDefault(x => x.Id == pkey);
            Require.NotEmpty(entity, () => new NotFoundException<DomainModel.CustomFieldForms.CustomFieldForm>());
            Require.IsFalse(entity.IsDeleted, () => new NotFoundException<DomainModel.CustomFieldForms.CustomFieldForm>());

            return entity;
        }

        /// <summary>
        /// Async counterpart of Get(Guid), with the same includes and the same not-found rules.
        /// </summary>
        public async Task<DomainModel.CustomFieldForms.CustomFieldForm> GetAsync(Guid pkey)
        {
            var entity = await _customFieldContext.CustomFieldForms
                .Include(x => x.Categories)
                .Include(x => x.Items)
                .SingleOrDefaultAsync(x => x.Id == pkey);
            Require.NotEmpty(entity, () => new NotFoundException<DomainModel.CustomFieldForms.CustomFieldForm>());
            Require.IsFalse(entity.IsDeleted, () => new NotFoundException<DomainModel.CustomFieldForms.CustomFieldForm>());

            return entity;
        }

        /// <summary>
        /// Builds a deferred query over non-deleted forms, with Creator loaded. Each filter adds a
        /// Where, so filters A and B give query.Where(A).Where(B) and a form must pass both. Null
        /// filters add nothing, and a null ordering falls back to sorting by Name.
        /// </summary>
        public IOrderedQueryable<DomainModel.CustomFieldForms.CustomFieldForm> Get(
            System.Collections.Generic.IEnumerable<IFilter<DomainModel.CustomFieldForms.CustomFieldForm>> filters,
            IOrder<DomainModel.CustomFieldForms.CustomFieldForm> ordering)
        {
            IQueryable<DomainModel.CustomFieldForms.CustomFieldForm> query = _customFieldContext.CustomFieldForms
                .Include(x => x.Creator)
                .Where(x => x.IsDeleted == false);

            if (filters != null)
            {
                query = filters.Aggregate(query, (current, filter) => current.Where(filter.Filter));
            }

            return ordering != null ? ordering.Order(query) : query.OrderBy(e => e.Name);
        }
    }
}
