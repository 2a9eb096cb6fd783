/*
 * A repository contract for comment events keyed by Guid, combining read-by-id, read-all and
 * filtered and ordered reads, plus a query that returns an IQueryable for further composition.
 */
namespace Tallarel.Helpdesk.Tickets
{
    using System;
    using System.Linq;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.nVision.Web.DomainCore.Repository;

    public interface ITicketCommentAddedEventRepository :
        IReadingRepository<Guid, TicketCommentAddedEvent>,
        IReadingAllRepository<Guid, TicketCommentAddedEvent>,
        IReadingWithFiltersAndOrderingRepository<Guid, TicketCommentAddedEvent>,
        IFilteringRepository<TicketCommentAddedEvent>
    {
        IQueryable<TicketCommentAddedEvent> GetAsNoTracking();
    }
}
