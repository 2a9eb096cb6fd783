/*
 * Builds the REST form of the ticket event recorded when an automation action fails. ToBaseRest
 * returns the REST event with its base fields set. The presenter then adds the presented action,
 * the automation that owns that action and every run error, each handled by its own injected
 * presenter.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;
using Action = Tallarel.Helpdesk.RestModels.Resources.Automation.Action;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketAutomationAction
{
	public class TicketAutomationActionFailedEventPresenter : IPresenter<TicketAutomationActionFailed, TicketAutomationActionFailedRest>
	{
		private readonly IPresenter<DomainModel.Automations.Automation, AutomationSimple> _automationPresenter;
		private readonly IPresenter<AutomationAction, Action> _actionPresenter;
		private readonly IPresenter<DomainModel.Automations.TicketAutomationActionError, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionError> _ticketAutomationActionErrorPresenter;

		public TicketAutomationActionFailedEventPresenter(IPresenter<DomainModel.Automations.Automation, AutomationSimple> automationPresenter, IPresenter<AutomationAction, Action> actionPresenter, IPresenter<DomainModel.Automations.TicketAutomationActionError, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionError> ticketAutomationActionErrorPresenter)
		{
			_automationPresenter = automationPresenter;
			_actionPresenter = actionPresenter;
			_ticketAutomationActionErrorPresenter = ticketAutomationActionErrorPresenter;
		}

		public TicketAutomationActionFailedRest Present(TicketAutomationActionFailed e)
		{
			// The later assignments only add the failure-specific data onto this object.
			var rest = e.ToBaseRest<TicketAutomationActionFailed, TicketAutomationActionFailedRest>();
			rest.Action = _actionPresenter.Present(e.Action);
			// The automation is read from the action, not from the event, so it is always the one
			// that owns the presented action.
			rest.Automation = _automationPresenter.Present(e.Action.Automation);
			// With no errors the result is an empty array. Otherwise each error goes through the
			// error presenter, and with TicketAutomationActionFailedErrorPresenter a single
			// unrecognised error kind throws and stops the whole event from being presented.
			rest.Errors = e.AutomationActionRunErrors.Any() ? e.AutomationActionRunErrors.Select(x => _ticketAutomationActionErrorPresenter.Present(x)).ToArray() : new Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketAutomationActionError[]{ };
			return rest;
		}
	}
}
