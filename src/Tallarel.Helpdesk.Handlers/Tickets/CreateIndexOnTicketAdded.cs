using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Search;
using Tallarel.Helpdesk.Search.Models;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class CreateIndexOnTicketAdded : IHandle<TicketAdded>
    {
        private readonly ITicketRepository _ticketRepository;
        private readonly ISearchContext _searchContext;

        public CreateIndexOnTicketAdded(ITicketRepository ticketRepository, ISearchContext searchContext)
        {
            _ticketRepository = ticketRepository;
            _searchContext = searchContext;
        }

        public void Handle(TicketAdded domainEvent)
        {
            // TryGet signals a missing ticket with false rather than an exception. The handler then
            // returns silently, with no index entry and no log line.
            if (!_ticketRepository.TryGet(domainEvent.TicketId, out var ticket)) return;
            _searchContext.Index(new Ticket(ticket));
        }
    }
}
