/*
 * Presents the ticket event recording a merge with another ticket. It copies that ticket's id,
 * display id and subject, the related status-change event id and the merge reason. It then asks
 * the ticket repository whether the other ticket still exists.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
	public class TicketMergedWithAnotherEventPresenter : IPresenter<TicketMergedWithAnotherEvent, TicketMergedWithAnotherEventRest>
	{
		private readonly ITicketRepository _ticketRepository;

		public TicketMergedWithAnotherEventPresenter(ITicketRepository ticketRepository)
		{
			_ticketRepository = ticketRepository;
		}

		public TicketMergedWithAnotherEventRest Present(TicketMergedWithAnotherEvent e)
		{
			TicketMergedWithAnotherEventRest rest = e.ToBaseRest<TicketMergedWithAnotherEvent, TicketMergedWithAnotherEventRest>();

			rest.AnotherTicketId = e.AnotherTicketId.ToString();
			// When no display id is stored, -1 is written instead.
			rest.AnotherTicketDisplayId = e.AnotherTicketDisplayId ?? -1;
			rest.AnotherTicketSubject = e.AnotherTicketSubject;
			rest.RelatedStatusChangeEventId = e.RelatedStatusChangeEventId.ToString();
			rest.Reason = e.TicketMergedWithAnotherEvent_MergeReasonDescription;
			// A missing id is looked up as Guid.Empty. AnotherTicketRemoved is true whenever
			// TryGet finds no ticket.
			rest.AnotherTicketRemoved = !_ticketRepository.TryGet(e.AnotherTicketId ?? Guid.Empty, out DomainModel.Tickets.Ticket _);

			return rest;
		}
	}
}
