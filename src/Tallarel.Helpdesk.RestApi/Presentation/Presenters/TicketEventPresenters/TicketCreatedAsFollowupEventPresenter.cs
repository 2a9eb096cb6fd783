/*
 * Presents the event that records a ticket being created as a follow-up. It adds the new subject
 * and the previous ticket's id, subject and display id to the fields the base presenter fills. It
 * also asks the ticket repository for the previous ticket, to flag whether that ticket has been
 * removed.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using DomainTicketCreatedAsFollowupEvent =
    Tallarel.Helpdesk.DomainModel.TicketEvents.TicketCreatedAsFollowupEvent;
using RestTicketCreatedAsFollowupEvent =
    Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketCreatedAsFollowupEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketCreatedAsFollowupEventPresenter : ATicketEventPresenter<DomainTicketCreatedAsFollowupEvent, RestTicketCreatedAsFollowupEvent>
    {
        private readonly ITicketRepository _ticketRepository;

        public TicketCreatedAsFollowupEventPresenter(ITicketRepository ticketRepository)
        {
            _ticketRepository = ticketRepository;
        }

        public override RestTicketCreatedAsFollowupEvent Present(DomainTicketCreatedAsFollowupEvent @event)
        {
            var presentable = base.Present(@event);
            presentable.Subject = @event.Subject;
            presentable.PreviousTicketId = @event.PreviousTicketId.ToString();
            presentable.PreviousTicketSubject = @event.PreviousTicketSubject;
            presentable.PreviousTicketDisplayId = @event.PreviousTicketDisplayId;

            // A null lookup result marks the previous ticket as removed, but the subject and
            // display id copied above still come from the event.
            var previousTicket = _ticketRepository.TryGet(@event.PreviousTicketId);
            presentable.PreviousTicketRemoved = previousTicket == null;

            return presentable;
        }
    }
}
