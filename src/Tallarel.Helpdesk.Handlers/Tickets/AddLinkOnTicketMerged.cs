using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Links;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// On a ticket update, links the ticket to the one it was merged into, as a Duplication link with
    /// the other ticket as source and this ticket as target.
    /// </summary>
    public class AddLinkOnTicketMerged : IHandle<TicketUpdated>
    {
        private readonly ILogger _logger;
        private readonly IOriginContext _originContext;
        private readonly ITicketLinkService _ticketLinkService;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public AddLinkOnTicketMerged(ILoggerFactory loggerFactory,
                                     ITicketRepository ticketRepository,
                                     ITicketLinkService ticketLinkService,
                                     IOriginContext originContext,
                                     IUserService userService,
                                     IUnitOfWork unitOfWork)
        {
            _logger = loggerFactory.Get();
            _ticketRepository = ticketRepository;
            _ticketLinkService = ticketLinkService;
            _unitOfWork = unitOfWork;
            _originContext = originContext;
            _userService = userService;
        }

        public void Handle(TicketUpdated domainEvent)
        {
            try
            {
                // The ticket may already be gone by the time the event is handled; that is a quiet
                // no-op, not an error.
                if (!_ticketRepository.TryGet(domainEvent.Id, out var ticket))
                {
                    return;
                }

                // Only events carried by this update count, so an older merge in the ticket's
                // history never triggers a second link.
                var ticketMergedEvent = ticket.Events
                                              .Where(e => domainEvent.EventIds.Contains(e.Id))
                                              .FirstOrDefault(e => e.Type == TicketEventType.MergedWithAnother);

                if (ticketMergedEvent == null)
                {
                    return;
                }

                // Relies on every event of type MergedWithAnother being a
                // TicketMergedWithAnotherEvent; any other runtime type throws an
                // InvalidCastException here, which the catch below does not handle.
                var mergedEvent = (TicketMergedWithAnotherEvent)ticketMergedEvent;

                // Sets the shared origin to a user origin of the user who caused the
                // update. The link below records that user as its creator, so this must come
                // first.
                _originContext.Origin = new Origin(OriginType.User)
                                        {
                                            User = _userService.Get(domainEvent.Origin.User.Id)
                                        };
                if (mergedEvent.AnotherTicketId != null && _ticketRepository.TryGet(mergedEvent.AnotherTicketId.Value, out var anotherTicket))
                {
                    // Duplicate guard: if the same source-to-target link already exists, for
                    // example because the event was redelivered, nothing is added or saved.
                    if (_ticketLinkService.Get(ticket).Any(link => link.Target.Id == ticket.Id && link.Source.Id == anotherTicket.Id))
                        return;

                    _ticketLinkService.Add(new TicketLink(_originContext.Origin.User, TicketLinkType.Duplication, anotherTicket, ticket));
                    _unitOfWork.SaveChanges();
                }
            }
            catch (NotFoundException<Ticket> e)
            {
                // A ticket missing during the work is logged at info level and swallowed, so one
                // missing ticket does not fail the event.
                _logger.Info(e, e.Message);
            }
        }
    }
}
