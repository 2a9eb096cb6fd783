/*
 * Presents a merge event that points at another ticket. It copies that ticket's id, display id and
 * subject, plus the id of the related status-change event, and turns the ids into strings. The
 * other ticket is then looked up, and it is flagged as removed when the repository no longer
 * returns it.
 */
using DomainTicketMergedWithAnotherEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketMergedWithAnotherEvent;
using RestTicketMergedWithAnotherEvent =
    Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketMergedWithAnotherEvent;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketMergedWithAnotherEventPresenter : ATicketEventPresenter<DomainTicketMergedWithAnotherEvent, RestTicketMergedWithAnotherEvent>
    {
        private readonly ITicketRepository _ticketRepository;

        public TicketMergedWithAnotherEventPresenter(ITicketRepository ticketRepository)
        {
            _ticketRepository = ticketRepository;
        }

        public override RestTicketMergedWithAnotherEvent Present(DomainTicketMergedWithAnotherEvent e)
        {
            var presentable = base.Present(e);
            presentable.AnotherTicketId = e.AnotherTicketId.ToString();
            presentable.AnotherTicketDisplayId = e.AnotherTicketDisplayId;
            presentable.AnotherTicketSubject = e.AnotherTicketSubject;
            presentable.RelatedStatusChangeEventId = e.RelatedStatusChangeEventId.ToString();

            // Only the removed flag depends on this lookup; the copied display id and subject stay
            // even when it returns null.
            var mergedTicket = _ticketRepository.TryGet(e.AnotherTicketId);
            presentable.AnotherTicketRemoved = mergedTicket == null;

            return presentable;
        }
    }
}
