/*
 * Predicate that accepts every ticket-comment event. The limitation filter returns it when the
 * ticket filter is AllTicketsFilter.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class TicketCommentVisibilityNoLimitationFilter :
        IFilter<Helpdesk.DomainModel.TicketEvents.TicketCommentAddedEvent>
    {
        public Expression<Func<TicketCommentAddedEvent, bool>> Filter => tca => true;
    }
}
