/*
 * Handles a TicketAdded event by loading the new ticket, running each matching automation against
 * it through the executor, and storing one AutomationRun per automation. The executor receives two
 * private callbacks. One turns a failed action into a failure event on the ticket plus an action
 * run. The other adds a run summary event to the ticket. Both raise TicketUpdated on the event
 * bus, and after the loop a completion event is raised and the unit of work is saved once.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.Automations.AutomationExceptions;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.Automations.Ordering;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.Exceptions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using static Tallarel.Helpdesk.Handlers.Jobs.AutomationsRunner;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    /// <summary>
    /// Runs every active automation with the AfterCreation trigger against a newly created ticket, oldest
    /// automation first, and saves one run per automation in a single unit of work.
    /// </summary>
    public class RunAutomationOnTicketAdded : IHandle<TicketAdded>
    {
        private readonly AutomationContextProvider _automationContextProvider;
        private readonly IAutomationExecutor _automationExecutor;
        private readonly IAutomationRepository _automationRepository;
        private readonly IAutomationRunRepository _automationRunRepository;
        private readonly IEventBus _eventBus;
        private readonly ILogger _logger;
        private readonly IOriginContext _originContext;
        private readonly ITicketRepository _ticketRepository;
        private readonly IUnitOfWork _unitOfWork;

        public RunAutomationOnTicketAdded(
            IUnitOfWork unitOfWork,
            IAutomationRepository automationRepository,
            IAutomationRunRepository automationRunRepository,
            IAutomationExecutor automationExecutor,
            ITicketRepository ticketRepository,
            AutomationContextProvider automationContextProvider,
            IOriginContext originContext,
            IEventBus eventBus,
            ILoggerFactory loggerFactory)
        {
            _unitOfWork = unitOfWork;
            _automationRepository = automationRepository;
            _automationRunRepository = automationRunRepository;
            _automationExecutor = automationExecutor;
            _ticketRepository = ticketRepository;
            _automationContextProvider = automationContextProvider;
            _originContext = originContext;
            _eventBus = eventBus;
            _logger = loggerFactory.Get("Automations");
        }

        /// <summary>
        /// Returns without saving anything when the event came from automation or the ticket no
        /// longer exists; otherwise SaveChanges is called exactly once, at the end.
        /// </summary>
        public void Handle(TicketAdded ticketAdded)
        {
            // Changes made by automation itself arrive with an Automation origin; returning here
            // keeps an automation's own edits from starting another round of automations.
            if (ticketAdded.Origin.Type == OriginType.Automation)
                return;

            if (!_ticketRepository.TryGet(ticketAdded.TicketId, out Ticket ticket))
            {
                _logger.Warn($"Cannot run automation on removed ticket (Id={ticketAdded.TicketId})");
                return;
            }

            // Both filters apply together: only active automations whose trigger is AfterCreation.
            // When none match, the loop is skipped, but the completion event is still raised and
            // SaveChanges still runs.
            var filters = new IFilter<Automation>[]
            {
                new IsActiveFilter(true),
                new AutomationTriggerFilter(new[] { AutomationTrigger.AfterCreation })
            };
            // ToList enumerates the repository result once, so the set of automations is fixed
            // before any action runs.
            foreach (var automation in _automationRepository.Get(filters, new CreationDateOrder(true))
                .ToList())
            {
                var automationRun = new AutomationRun(automation);
                // The origin context is switched to this run's id before executing, so changes the
                // actions make are attributed to this run and show the Automation origin checked
                // above.
                _automationContextProvider.SetOriginContext(automationRun.Id);
                // Passes the ticket, automation and new run along with the two private methods
                // below as callbacks; every returned action run is copied into the run's
                // ActionRuns before the run is added.
                var actionRuns = _automationExecutor.ApplyForTicket(ticket, automation, automationRun,
                    TicketActionFailed, TicketAutomationRunAfter);
                foreach (var actionRun in actionRuns)
                    automationRun.ActionRuns.Add(actionRun);

                _automationRunRepository.Add(automationRun);
            }

            // Raised after every automation has been applied and before SaveChanges, with whatever
            // origin the context holds at that point.
            _eventBus.Trigger(new AutomationOnCreateFinished(ticket.Id, _originContext.Origin));
            _unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Callback for one failed action: logs the exception as a warning or an error by type,
        /// appends a TicketAutomationActionFailed event to the ticket, raises TicketUpdated and
        /// AutomationActionFailed, and returns an action run built with false.
        /// </summary>
        private AutomationActionRun TicketActionFailed(System.Exception exception, Ticket target,
            AutomationAction action)
        {
            if (exception is ACannotExecuteActionException)
                _logger.Warn(exception);
            else
                _logger.Error(exception);

            // The ticket is fetched again by the target's id, and the failure event is added to
            // that instance rather than to the target passed in.
            var ticket = _ticketRepository.Get(target.Id);
            // Detail entries are built, through the converter, only for an AutomationRunException;
            // any other exception leaves the details null.
            var ticketAction = new TicketAutomationActionFailed(_originContext.Origin, ticket, action,
                exception is AutomationRunException ex
                    ? new AutomationActionExecuteExceptionConverter().Convert(ex).ToList()
                    : null);
            ticket.Events.Add(ticketAction);

            _eventBus.Trigger(new TicketUpdated(ticket, ticketAction));

            var actionRun = new AutomationActionRun(false, action, ticketAction);

            // Uses the original target rather than the reloaded ticket.
            _eventBus.Trigger(new AutomationActionFailed(actionRun, target));
            return actionRun;
        }

        /// <summary>
        /// Callback for a finished run: looks the ticket up again by id, adds a
        /// TicketAutomationRunEvent holding the run and its action runs, and raises TicketUpdated
        /// for that one event with the current origin.
        /// </summary>
        private void TicketAutomationRunAfter(Ticket target, AutomationRun automationRun,
            IEnumerable<AutomationActionRun> actionRuns)
        {
            var ticket = _ticketRepository.Get(target.Id);

            var ticketEvent =
                new TicketAutomationRunEvent(_originContext.Origin, ticket, automationRun, actionRuns);
            ticket.Events.Add(ticketEvent);
            _eventBus.Trigger(new TicketUpdated(ticket, ticketEvent));
        }
    }
}
