/*
 * Presents the ticket event for one automation run. It adds the run's automation summary and the
 * succeeded and failed action events. Those events are found by id in the ticket event repository
 * and passed through the presenter facade, so each nested event is presented by the presenter for
 * its own type.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketAutomationAction
{
	public class TicketAutomationRunEventPresenter : IPresenter<TicketAutomationRunEvent, TicketAutomationRunEventRest>
	{
		private readonly IPresenter<DomainModel.Automations.Automation, AutomationSimple> _automationPresenter;
		private readonly Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenterFacade _presenterFascade;
		private readonly ITicketEventRepository _ticketEventRepository;

		public TicketAutomationRunEventPresenter(IPresenter<DomainModel.Automations.Automation, AutomationSimple> automationPresenter, ITicketEventRepository ticketEventRepository, Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenterFacade presenter)
		{
			_automationPresenter = automationPresenter;
			_ticketEventRepository = ticketEventRepository;
			_presenterFascade = presenter;
		}

		public TicketAutomationRunEventRest Present(TicketAutomationRunEvent e)
		{
			var rest = e.ToBaseRest<TicketAutomationRunEvent, TicketAutomationRunEventRest>();
			rest.Automation = _automationPresenter.Present(e.AutomationRun.Automation);

			// A null or empty id list leaves SucceededActionEvents as ToBaseRest left it.
			if (e.SucceededActionEventIds != null && e.SucceededActionEventIds.Any())
			{
				// Results follow repository order, not the order of the ids, and an id repeated in
				// the list still yields one event. ToList ends the query before each event is
				// presented.
				rest.SucceededActionEvents = _ticketEventRepository.GetAll().Where(x => e.SucceededActionEventIds.Contains(x.Id)).ToList().Select(x => _presenterFascade.PresentTicketEvent(x)).ToList();
			}


			// Failed events are handled the same way and are independent of the succeeded branch.
			if (e.FailedActionEventIds != null && e.FailedActionEventIds.Any())
			{
				rest.FailedActionEvents = _ticketEventRepository.GetAll().Where(x => e.FailedActionEventIds.Contains(x.Id)).ToList().Select(x => _presenterFascade.PresentTicketEvent(x)).ToList();
			}

			return rest;
		}
	}
}
