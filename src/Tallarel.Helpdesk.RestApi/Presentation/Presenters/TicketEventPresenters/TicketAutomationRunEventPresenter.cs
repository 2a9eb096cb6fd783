/*
 * Presents one automation run on a ticket: the automation's id and name as recorded on the run,
 * the ticket events its actions produced split by success, and whether the automation still
 * exists. It combines three repositories. Ticket events narrow the candidates to this ticket,
 * action runs link this run to those events, and the automation repository serves only as an
 * existence check.
 */
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Ordering;
using System.Linq;
using RestTicketEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    [Presenter(typeof(TicketAutomationRunEvent))]
    public class TicketAutomationRunEventPresenter : ATicketEventPresenter<TicketAutomationRunEvent, RestTicketEvent.TicketAutomationRunEvent>
    {
        private readonly IAutomationRepository _automationRepository;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly IAutomationRunRepository _automationRunRepository;

        public TicketAutomationRunEventPresenter(IAutomationRepository automationRepository, ITicketEventRepository ticketEventRepository, IAutomationRunRepository automationRunRepository)
        {
            _automationRepository = automationRepository;
            _ticketEventRepository = ticketEventRepository;
            _automationRunRepository = automationRunRepository;
        }

        public override RestTicketEvent.TicketAutomationRunEvent Present(TicketAutomationRunEvent e)
        {
            var restEvent = base.Present(e);
            restEvent.AutomationId = e.AutomationRun.AutomationId.ToString();
            restEvent.AutomationName = e.AutomationRun.AutomationSubject;
            // Ids of every event on the same ticket, fetched with the ticket-id specification and
            // id ordering; they are used only to test membership below.
            var ticketEvents = _ticketEventRepository.Get(new TicketEventSpecification
            {
                TicketId = e.Ticket.Id
            }.AsEnumerableFilters(), new TicketEventOrdering.IdOrder(true)).Select(ev => ev.Id);
            // Keeps the action runs of this automation run whose ticket event exists and belongs
            // to this ticket. Example: runs with event e1 succeeded, e2 failed and one with no
            // event give Succeeded [e1] and Failed [e2]; the run with no event is dropped.
            var actionEventIds = _automationRunRepository.GetActionRuns()
                .Where(a => a.AutomationRun.Id == e.AutomationRun.Id
                            && a.TicketEvent != null
                            && ticketEvents.Contains(a.TicketEvent.Id))
                .Select(a => new {ticketEventId = a.TicketEvent.Id, succeded = a.Succeeded}).ToList();

            restEvent.SucceededActionEventIds = actionEventIds.Where(x => x.succeded).Select(a => a.ticketEventId.ToString()).ToList();
            restEvent.FailedActionEventIds = actionEventIds.Where(x => !x.succeded).Select(a => a.ticketEventId.ToString()).ToList();
            try
            {
                // The name comes from the run's stored subject above, so it is set even when this
                // lookup reports the automation removed.
                _automationRepository.Get(e.AutomationRun.AutomationId);
                restEvent.AutomationRemoved = false;
            }
            catch (NotFoundException<Automation>)
            {
                restEvent.AutomationRemoved = true;
            }
            return restEvent;
        }
    }
}
