/*
 * Provides data access for custom fields over the same ICustomFieldFormContext used for forms.
 * Each write method raises a domain event stamped with the current origin. Reads exclude
 * soft-deleted fields. Deleting a field also reaches into forms, removing the field's items from
 * them and raising form-updated events. Nothing here calls a save.
 */
using System;
using System.Threading.Tasks;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFieldForm.Context;
using Tallarel.Helpdesk.CustomFieldForm.DomainEvents;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using System.Data.Entity;
using System.Linq;

namespace Tallarel.Helpdesk.CustomFieldForm.Repository
{
    public class CustomFieldRepository : ICustomFieldRepository
    {
        private readonly ICustomFieldFormContext _customFieldContext;
        private readonly IEventBus _eventBus;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IOriginContext _origin;

        public CustomFieldRepository(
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
        /// Soft-deletes the field, then strips it from every non-deleted form that holds an item
        /// for it. Those items are removed, and each form is marked updated with the same timestamp
        /// and user. A form-updated event fires for each form before the single field-deleted
        /// event.
        /// </summary>
        public async Task DeleteAsync(DomainModel.CustomFields.CustomField entity)
        {
            var now = _dateTimeProvider.UtcNow();

            entity.Delete(now, _origin.Origin?.User);

            // ToArrayAsync loads the matching forms with their Items up front. Only forms with at
            // least one item for this field are returned, so forms that do not use the field get
            // no update and no event.
            foreach (var form in await _customFieldContext.CustomFieldForms.Where(x => !x.IsDeleted)
                .Include(x => x.Items)
                .Where(x => x.Items.Any(y => y.CustomFieldId == entity.Id))
                .ToArrayAsync())
            {
                // ToArray takes a snapshot of the matching items, so removing them, which can
                // alter form.Items, does not disturb the loop. A form with two items for this
                // field loses both.
                foreach (var item in form.Items.Where(x => x.CustomFieldId == entity.Id).ToArray())
                {
                    _customFieldContext.CustomFieldFormItems.Remove(item);
                }

                form.Update(now, _origin.Origin?.User);

                _eventBus.Trigger(new CustomFieldFormUpdated(_origin.Origin, form.Id));
            }

            _eventBus.Trigger(new CustomFieldDeleted(_origin.Origin, entity.Id));
        }

        /// <summary>
        /// A missing field raises NotFoundException, but a soft-deleted one raises
        /// ArgumentException, unlike the form repository, which treats both cases as not found.
        /// </summary>
        public DomainModel.CustomFields.CustomField Get(Guid pKey)
        {
            var entity = _customFieldContext.CustomFields.SingleOrDefault(x => x.Id == pKey);

            Require.NotEmpty(entity, () => new NotFoundException<DomainModel.CustomFields.CustomField>());
            Require.IsFalse(entity.IsDeleted, () => new ArgumentException("Entity is deleted"));

            return entity;
        }

        /// <summary>
        /// Async counterpart of Get(Guid), with the same exception rules.
        /// </summary>
        public async Task<DomainModel.CustomFields.CustomField> GetAsync(Guid pKey)
        {
            var entity = await _customFieldContext.CustomFields.SingleOrDefaultAsync(x => x.Id == pKey);

            Require.NotEmpty(entity, () => new NotFoundException<DomainModel.CustomFields.CustomField>());
            Require.IsFalse(entity.IsDeleted, () => new ArgumentException("Entity is deleted"));

            return entity;
        }

        /// <summary>
        /// A null model throws. The added event takes Id from the model as it stands before any
        /// save.
        /// </summary>
        public DomainModel.CustomFields.CustomField Add(DomainModel.CustomFields.CustomField model)
        {
            Require.NotEmpty(model, () => new ArgumentNullException<DomainModel.CustomFields.CustomField>("entity is null"));

            var entity = _customFieldContext.CustomFields.Add(model);
            _eventBus.Trigger(new CustomFieldAdded(_origin.Origin, model.Id));

            return entity;
        }

        /// <summary>
        /// Only raises the updated event. Nothing is attached to the context or changed here.
        /// </summary>
        public DomainModel.CustomFields.CustomField Update(DomainModel.CustomFields.CustomField entity)
        {
            _eventBus.Trigger(new CustomFieldUpdated(_origin.Origin, entity.Id));

            return entity;
        }

        /// <summary>
        /// Builds a deferred query over non-deleted fields with no navigation properties included.
        /// Filters chain as successive Where calls, so all must hold. Null filters add nothing, and
        /// a null ordering sorts by CreationDate.
        /// </summary>
        public IOrderedQueryable<DomainModel.CustomFields.CustomField> Get(System.Collections.Generic.IEnumerable<IFilter<DomainModel.CustomFields.CustomField>> filters,
            IOrder<DomainModel.CustomFields.CustomField> ordering)
        {
            IQueryable<DomainModel.CustomFields.CustomField> query = _customFieldContext.CustomFields.Where(x => x.IsDeleted == false);
            if (filters != null)
            {
                query = filters.Aggregate(query, (current, filter) => current.Where(filter.Filter));
            }

            return ordering != null ? ordering.Order(query) : query.OrderBy(e => e.CreationDate);
        }
    }
}
