/*
 * Turns a ticket query model into a sequence of ticket filters: one for each criterion set on the
 * model and one for each custom field entry. Custom field entries need the ticket context to look
 * up each field definition, and that definition decides how the value is matched.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters {
    public class TicketSpecification : ISpecification<Ticket> {
        /// <summary>
        /// Read on each enumeration; its null fields are skipped.
        /// </summary>
        private readonly TicketQueryModel _ticketQueryModel;
        private readonly ITicketContext _ticketContext;

        public TicketSpecification(TicketQueryModel ticketQueryModel, ITicketContext ticketContext) {
            _ticketQueryModel = ticketQueryModel;
            _ticketContext = ticketContext;
        }

        /// <summary>
        /// As an iterator, this reads the query model only when the sequence is enumerated, and
        /// each enumeration repeats the custom field lookups.
        /// </summary>
        public IEnumerable<IFilter<Ticket>> AsEnumerableFilters() {
            if (_ticketQueryModel.Id != null) yield return new IdFilter(_ticketQueryModel.Id);
            if (_ticketQueryModel.Status != null) yield return new StatusFilter(_ticketQueryModel.Status);
            if (_ticketQueryModel.ApprovalDecision != null) yield return new ApprovalDecisionFilter(_ticketQueryModel.ApprovalDecision, true);
            if (_ticketQueryModel.CategoryId != null) yield return new CategoryFilter(_ticketQueryModel.CategoryId);
            if (_ticketQueryModel.PriorityId != null) yield return new PriorityFilter(_ticketQueryModel.PriorityId);
            if (_ticketQueryModel.RequesterId != null) yield return new RequesterIdFilter(_ticketQueryModel.RequesterId);
            if (_ticketQueryModel.AssigneeId != null) yield return new AssigneeIdFilter(_ticketQueryModel.AssigneeId);
            if (_ticketQueryModel.RelatedId != null) yield return new RelatedFilter(_ticketQueryModel.RelatedId);
            if (_ticketQueryModel.WatcherId != null) yield return new WatchedFilter(_ticketQueryModel.WatcherId);
            if (_ticketQueryModel.DepartmentId != null) yield return new DepartmentFilter(_ticketQueryModel.DepartmentId);
            if (_ticketQueryModel.FixedAssetId != null) yield return new FixedAssetFilter(_ticketQueryModel.FixedAssetId);
            // The creation date filter is a nullable value, so HasValue is checked instead of
            // null.
            if (_ticketQueryModel.CreationDateFilter.HasValue) yield return new CreationDateFilter(_ticketQueryModel.CreationDateFilter.Value);
            // A null list adds nothing. Each entry yields exactly one filter, so two entries for
            // the same field yield two filters.
            if (_ticketQueryModel.CustomFields != null) {
                foreach (var cf in _ticketQueryModel.CustomFields) {
                    // The field definition is looked up once per entry, when the filters are
                    // enumerated. An unknown id matches no ticket, as no ticket holds a value
                    // for it.
                    var customField = _ticketContext.CustomFields.Find(cf.CustomFieldId);
                    // The cast gives both branches of the conditional the same type,
                    // IFilter<Ticket>.
                    yield return customField == null
                        ? new IdFilter(new Guid[0])
                        : (IFilter<Ticket>) new TicketCustomFieldFilter(cf.Value, customField);
                }
            }
        }
    }
}
