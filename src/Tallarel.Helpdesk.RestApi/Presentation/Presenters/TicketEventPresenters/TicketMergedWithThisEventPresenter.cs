/*
 * Presents a merge event that names a merged ticket, copying that ticket's id as a string, its
 * display id and its subject onto the base presenter's output. A repository lookup then sets the
 * removed flag when the merged ticket can no longer be found.
 */
using DomainTicketMergedWithThisEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketMergedWithThisEvent;
using Tallarel.Helpdesk.RestModels.Resources.TicketEvent;
using Tallarel.Helpdesk.Tickets;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketMergedWithThisEventPresenter : ATicketEventPresenter<DomainTicketMergedWithThisEvent, TicketMergedWithThisEvent>
    {
        private readonly ITicketRepository _ticketRepository;

        public TicketMergedWithThisEventPresenter(ITicketRepository ticketRepository)
        {
            _ticketRepository = ticketRepository;
        }

        public override TicketMergedWithThisEvent Present(DomainTicketMergedWithThisEvent e)
        {
            var presentable = base.Present(e);
            presentable.MergedTicketId = e.MergedTicketId.ToString();
            presentable.MergedTicketDisplayId = e.MergedTicketDisplayId;
            presentable.MergedTicketSubject = e.MergedTicketSubject;

            // A null result from TryGet marks the merged ticket as removed.
            var mergedTicket = _ticketRepository.TryGet(e.MergedTicketId);
            presentable.MergedTicketRemoved = mergedTicket == null;

            return presentable;
        }
    }
}
