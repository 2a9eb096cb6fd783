/*
 * Re-reads the updated ticket by the event's id and writes a new search model of it into the
 * index. A ticket that cannot be found is logged at info level and skipped, so it does not fail
 * the event.
 */
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Search;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// Keeps the search index in step with ticket updates.
    /// </summary>
    public class UpdateIndexOnTicketUpdated : IHandle<TicketUpdated>
    {
        private readonly ILogger _logger;
        private readonly ITicketRepository _ticketRepository;
        private readonly ISearchContext _searchContext;

        public UpdateIndexOnTicketUpdated(ILoggerFactory loggerFactory, ITicketRepository ticketRepository, ISearchContext searchContext)
        {
            _logger = loggerFactory.Get();
            _ticketRepository = ticketRepository;
            _searchContext = searchContext;
        }

        public void Handle(TicketUpdated domainEvent)
        {
            // Only NotFoundException<Ticket> is caught. Any other failure from the repository or
            // the index reaches the caller.
            try
            {
                // The stored ticket is loaded here, so the index gets its current state.
                var ticket = _ticketRepository.Get(domainEvent.Id);

                _searchContext.Index(new Search.Models.Ticket(ticket));
            }
            catch (NotFoundException<Ticket> e)
            {
                _logger.Info(e, e.Msg);
            }
        }
    }
}
