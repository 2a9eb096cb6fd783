/*
 * Turns a set of optional ticket event criteria into a sequence of filters, one for each criterion
 * that is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketEventSpecification : ISpecification<TicketEvent> {
        public Guid? TicketId { get; set; }
        public DateFilterType? CreationDateFilter { get; set; }
        public TicketEventType[] OfType { get; set; }
        public OriginType[] OriginTypes { get; set; }
        public int? AssigneeId { get; set; }
        public int? OriginUser { get; set; }
        public int? RelatedUserId { get; set; }

        /// <summary>
        /// As an iterator, this builds the filters only when the sequence is enumerated and reads
        /// the properties at that time. Unset values and null or empty arrays yield nothing.
        /// </summary>
        public IEnumerable<IFilter<TicketEvent>> AsEnumerableFilters() {
            if (TicketId.HasValue) yield return new TicketIdFilter(TicketId.Value);
            if (AssigneeId.HasValue) yield return new TicketAssigneeIdFilter(AssigneeId.Value);
            // The requested types are matched positively, because negation is passed as false.
            if (OfType != null && OfType.Any()) yield return new TicketEventTypeFilter(OfType, false);
            if (CreationDateFilter.HasValue) yield return new TicketEventCreationDateFromFilter(CreationDateFilter.Value);
            if (OriginTypes != null && OriginTypes.Any()) yield return new OriginTypeFilter(OriginTypes);
            if (OriginUser.HasValue) yield return new OriginUserFilter(OriginUser.Value);
            // A related user expands into the five-way OR of AllUserRelatedFilter, while
            // OriginUser checks only who originated the event.
            if (RelatedUserId.HasValue) yield return new AllUserRelatedFilter(RelatedUserId.Value);
        }
    }
}
