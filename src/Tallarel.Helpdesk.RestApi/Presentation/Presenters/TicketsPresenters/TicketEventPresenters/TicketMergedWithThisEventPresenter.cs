/*
 * Presents the event recording that another ticket was merged with this one. It copies the merged
 * ticket's id, display id and subject, and checks the ticket repository to tell whether that
 * ticket has been removed.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
	public class TicketMergedWithThisEventPresenter : IPresenter<TicketMergedWithThisEvent, TicketMergedWithThisEventRest>
	{
		private readonly ITicketRepository _ticketRepository;

		public TicketMergedWithThisEventPresenter(ITicketRepository ticketRepository)
		{
			_ticketRepository = ticketRepository;
		}

		public TicketMergedWithThisEventRest Present(TicketMergedWithThisEvent e)
		{
			TicketMergedWithThisEventRest rest = e.ToBaseRest<TicketMergedWithThisEvent, TicketMergedWithThisEventRest>();

			rest.MergedTicketId = e.MergedTicketId.ToString();
			// A missing display id becomes -1.
			rest.MergedTicketDisplayId = e.MergedTicketDisplayId ?? -1;
			rest.MergedTicketSubject = e.MergedTicketSubject;

			// Unlike the merged-with-another presenter, a null id skips the lookup, so
			// MergedTicketRemoved keeps the value ToBaseRest left.
			if (e.MergedTicketId != null)
			{
				rest.MergedTicketRemoved = !_ticketRepository.TryGet(e.MergedTicketId.Value, out DomainModel.Tickets.Ticket _);
			}

			return rest;
		}
	}
}
