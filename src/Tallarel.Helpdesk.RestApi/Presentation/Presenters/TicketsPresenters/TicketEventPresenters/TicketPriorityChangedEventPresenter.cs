/*
 * Presents a ticket priority-changed event, where the new and old priorities are each converted by
 * the same injected priority presenter after ToBaseRest sets the base event fields.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
	public class TicketPriorityChangedEventPresenter : IPresenter<TicketPriorityChangedEvent, TicketPriorityChangedEventRest>
	{
		private readonly IPresenter<DomainModel.Priority, Priority> _priorityPresenter;

		public TicketPriorityChangedEventPresenter(IPresenter<DomainModel.Priority, Priority> priorityPresenter)
		{
			_priorityPresenter = priorityPresenter;
		}

		public TicketPriorityChangedEventRest Present(TicketPriorityChangedEvent e)
		{
			var rest = e.ToBaseRest<TicketPriorityChangedEvent, TicketPriorityChangedEventRest>();
			// Both priorities go through one presenter, so the old and new values come out in the
			// same REST shape.
			rest.NewPriority = _priorityPresenter.Present(e.NewPriority);
			rest.OldPriority = _priorityPresenter.Present(e.OldPriority);
			return rest;
		}
	}
}
