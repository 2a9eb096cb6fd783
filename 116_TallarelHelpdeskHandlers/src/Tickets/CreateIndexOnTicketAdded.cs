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
            var ticket = _ticketRepository.TryGet(domainEvent.Id);
            // TryGet signals a missing ticket with null rather than an exception. The handler then
            // returns silently, with no index entry and no log line.
            if (ticket == null) return;
            _searchContext.Index(new Ticket(ticket));
        }
    }
}
