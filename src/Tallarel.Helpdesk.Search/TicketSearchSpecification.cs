/*
 * Collects ticket search criteria, either a free-text query or the fields of a TicketSearchModel,
 * and turns them into a lazy sequence of ticket filters. The model constructor parses string ids
 * to Guids, drops any that fail to parse, and converts the serialized subject, description and
 * comment to plain text. AsEnumerableFilters yields one filter per criterion that is set, and the
 * service combines them into one query. The inventory flag and ticket context are fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Search.Filters.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.Application.Search;

namespace Tallarel.Helpdesk.Search
{
    public class TicketSearchSpecification : ISpecification<Ticket>
    {
        private readonly bool _inventoryActive;
        private readonly ITicketContext _ticketContext;

        /// <summary>
        /// Leaves the inventory flag false and the ticket context null; criteria can then be set
        /// through the properties.
        /// </summary>
        public TicketSearchSpecification()
        {
        }

        public TicketSearchSpecification(string query, bool inventoryActive, ITicketContext ticketContext)
        {
            SearchQuery = query;
            _inventoryActive = inventoryActive;
            _ticketContext = ticketContext;
        }

        public TicketSearchSpecification(TicketSearchModel filters, bool inventoryActive, ITicketContext ticketContext)
        {
            _inventoryActive = inventoryActive;
            _ticketContext = ticketContext;
            // Id is kept only when it is non-empty and a valid Guid, so "abc" leaves Id null and
            // no IdFilter is produced. With a null model, every criterion stays null and no
            // filters result.
            if (!string.IsNullOrEmpty(filters?.Id) && Guid.TryParse(filters.Id, out var idGuid))
            {
                Id = idGuid;
            }
            DisplayId = filters?.DisplayId;
            // Text fields are converted to plain text here and converted again in
            // AsEnumerableFilters.
            Subject = filters?.SerializedSubject != null ? PlainTextHelper.ToPlainText(filters.SerializedSubject) : null;
            Description = filters?.SerializedDescription != null ? PlainTextHelper.ToPlainText(filters.SerializedDescription) : null;
            Comment = filters?.Comment != null ? PlainTextHelper.ToPlainText(filters.Comment) : null;
            Status = filters?.Status;
            if (!string.IsNullOrEmpty(filters?.PriorityId) && Guid.TryParse(filters.PriorityId, out var priorityGuid))
            {
                PriorityId = priorityGuid;
            }
            if (!string.IsNullOrEmpty(filters?.CategoryId) && Guid.TryParse(filters.CategoryId, out var categoryGuid))
            {
                CategoryId = categoryGuid;
            }
            RequesterId = filters?.RequesterId;
            AssigneeId = filters?.AssigneeId;
            RelatedDeviceId = filters?.RelatedDeviceId;
            DepartmentId = filters?.DepartmentId;
            FixedAssetId = filters?.FixedAssetId;
            CustomFields = filters?.CustomFields;
        }

        public int? AssigneeId { get; set; }
        public Guid? CategoryId { get; set; }
        public string Comment { get; set; }
        public string Description { get; set; }
        public int? DisplayId { get; set; }
        public Guid? Id { get; set; }
        public Guid? PriorityId { get; set; }
        public int? RelatedDeviceId { get; set; }
        public int? DepartmentId { get; set; }
        public int? FixedAssetId { get; set; }
        public int? RequesterId { get; set; }
        public string SearchQuery { get; set; }
        public TicketStatus? Status { get; set; }
        public string Subject { get; set; }
        public CustomFieldSearchModel[] CustomFields { get; set; }

        /// <summary>
        /// This is an iterator, so nothing runs until it is enumerated. Each enumeration reads the
        /// current property values and yields filters in this fixed order.
        /// </summary>
        public IEnumerable<IFilter<Ticket>> AsEnumerableFilters()
        {
            if (Id.HasValue)
            {
                yield return new IdFilter(new[] { Id.Value });
            }

            if (DisplayId.HasValue)
            {
                yield return new DisplayIdFilter(DisplayId.Value);
            }

            if (CategoryId.HasValue)
            {
                yield return new CategoryFilter(new[] { CategoryId.Value });
            }

            if (Status.HasValue)
            {
                yield return new StatusFilter(new[] { Status.Value }, true);
            }

            if (PriorityId.HasValue)
            {
                yield return new PriorityFilter(new[] { PriorityId.Value });
            }

            if (RequesterId.HasValue)
            {
                yield return new RequesterIdFilter(new[] { RequesterId.Value });
            }

            if (AssigneeId.HasValue)
            {
                yield return new AssigneeIdFilter(new[] { AssigneeId.Value });
            }

            if (RelatedDeviceId.HasValue)
            {
                yield return new RelatedDeviceFilter(new[] { RelatedDeviceId.Value });
            }

            if (DepartmentId.HasValue)
            {
                yield return new DepartmentFilter(new[] { DepartmentId.Value });
            }

            if (FixedAssetId.HasValue) {
                // When the Inventory module is inactive, the fixed-asset filter is still yielded,
                // but with an empty id array instead of the requested id.
                yield return new FixedAssetFilter(_inventoryActive ? new[] { FixedAssetId.Value } : Array.Empty<int>());
            }

            // The check is made on the plain-text form, so text that converts to empty yields no
            // filter. The converted text is what the filter receives.
            if (!string.IsNullOrEmpty(Subject != null ? PlainTextHelper.ToPlainText(Subject) : null))
            {
                yield return new TicketSubjectFilter(Subject != null ? PlainTextHelper.ToPlainText(Subject) : null);
            }

            if (!string.IsNullOrEmpty(Description != null ? PlainTextHelper.ToPlainText(Description) : null))
            {
                yield return new TicketDescriptionFilter(Description != null ? PlainTextHelper.ToPlainText(Description) : null);
            }

            if (!string.IsNullOrEmpty(Comment != null ? PlainTextHelper.ToPlainText(Comment) : null))
            {
                // The service sets this filter's IncludeInternalComments afterwards according to
                // the user's role.
                yield return new TicketCommentFilter(Comment != null ? PlainTextHelper.ToPlainText(Comment) : null, _ticketContext);
            }

            // The free-text query becomes a single phrase filter, which receives the inventory
            // flag and the ticket context.
            if (!string.IsNullOrEmpty(SearchQuery != null ? PlainTextHelper.ToPlainText(SearchQuery) : null))
            {
                yield return new TicketSearchPhraseFilter(SearchQuery != null ? PlainTextHelper.ToPlainText(SearchQuery) : null, _inventoryActive, _ticketContext);
            }
            
            // Each custom field entry yields its own filter, so duplicate entries yield duplicate
            // filters. Each field's definition is looked up with Find by CustomFieldId on the
            // ticket context.
            if (CustomFields != null)
            {
                foreach (var customField in CustomFields)
                {
                    yield return new TicketCustomFieldSearchFilter(customField.Value, _ticketContext.CustomFields.Find(customField.CustomFieldId), _ticketContext);
                }
            }

        }
    }
}
