/*
 * Reacts to a ticket's removal by removing each of its links through the link service and
 * committing them in one save. The handler first adopts the removal's origin as the shared origin,
 * then loads the ticket from the repository that includes deleted tickets. It takes a snapshot of
 * the link ids and removes the links one by one.
 */
using System.Data.Entity;
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Links;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;

using TicketEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketEvent;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// Removes the links of a removed ticket, recording the removal on the linked tickets. Event
    /// rows are reached directly through the context's TicketEvents set rather than through a
    /// repository.
    /// </summary>
    public class DeleteTicketLinksOnTicketRemoved : IHandle<TicketRemoved>
    {
        private readonly IOriginContext _originContext;
        private readonly ITicketLinkService _ticketLinkService;
        private readonly ITicketRepositoryWithDeleted _ticketRepository;
        private readonly IDbSet<TicketEvent> _ticketEventsSet;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IFileContext _fileContext;
        private readonly IUserService _userService;

        public DeleteTicketLinksOnTicketRemoved(ITicketRepositoryWithDeleted ticketRepository,
                                                ITicketLinkService ticketLinkService,
                                                IOriginContext originContext,
                                                IUserService userService,
                                                IUnitOfWork unitOfWork,
                                                ITicketContext ctx,
                                                IFileContext fileContext)
        {
            _ticketRepository = ticketRepository;
            _ticketLinkService = ticketLinkService;
            _originContext = originContext;
            _userService = userService;
            _unitOfWork = unitOfWork;
            _fileContext = fileContext;
            _ticketEventsSet = ctx.TicketEvents;
        }

        public void Handle(TicketRemoved domainEvent)
        {
            // Set before any link is removed, so work done while handling this event sees the
            // removal's origin rather than one left in the context from earlier.
            _originContext.Origin = domainEvent.Origin;

            // The ticket is already marked removed, so it is read with the deleted ones.
            var ticket = _ticketRepository.GetAllWithDeleted().Single(t => t.Id == domainEvent.Id);

            // Ids are copied into a list first, so removing links cannot alter the sequence being
            // enumerated. A ticket with no links goes straight to the save.
            foreach (var linkId in _ticketLinkService.Get(ticket).Select(l => l.Id).ToList())
            {
                _ticketLinkService.Remove(ticket, linkId, true);
            }

            // A single save commits every link removal together, and it still runs when nothing
            // was removed.
            _unitOfWork.SaveChanges();
        }
    }
}
