/*
 * Carries the sort direction and custom field id that TicketOrdering uses to sort tickets by one
 * custom field's value.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering
{
    public class TicketCustomFieldOrderingModel
    {
        public OrderDirection Direction { get; set; }

        public Guid CustomFieldId { get; set; }
    }
}
