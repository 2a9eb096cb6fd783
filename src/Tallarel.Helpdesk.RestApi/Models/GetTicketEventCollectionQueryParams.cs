/*
 * Collection query for ticket events, keyed by TicketId; its private setter lets only this class
 * assign it.
 */
using System;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetTicketEventCollectionQueryParams : GetCollectionQueryParams<TicketEventSpecification>
    {
        public Guid TicketId { get; private set; }
    }
}
