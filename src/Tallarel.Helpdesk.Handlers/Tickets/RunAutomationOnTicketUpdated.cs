/*
 * Handles a TicketUpdated event by loading the ticket, picking out the ticket events whose ids the
 * event lists, and running each matching automation over those events through the executor. Each
 * automation gets its own AutomationRun, filled with the returned action runs and added to the run
 * repository. Two private callbacks record failures and finished runs as new events on the ticket
 * and raise TicketUpdated again. All changes are saved with one SaveChanges after the loop.
 */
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
    /// Runs every active automation with the AfterUpdate trigger against the ticket events named in a
    /// TicketUpdated event, oldest automation first.
    /// </summary>
    public class RunAutomationOnTicketUpdated : IHandle<TicketUpdated>
    {
        private readonly AutomationContextProvider _automationContextProvider;
        private readonly IAutomationExecutor _automationExecutor;
        private readonly IAutomationRepository _automationRepository;
        private readonly IAutomationRunRepository _automationRunRepository;
        private readonly IEventBus _eventBus;
        private readonly ILogger _logger;
        private readonly IOriginContext _originContext;
        private readonly ITicketRepository _ticketEventRepository;
        private readonly IUnitOfWork _unitOfWork;

        public RunAutomationOnTicketUpdated(
            IUnitOfWork unitOfWork,
            IAutomationRepository automationRepository,
            IAutomationRunRepository automationRunRepository,
            IAutomationExecutor automationExecutor,
            ITicketRepository ticketEventRepository,
            AutomationContextProvider automationContextProvider,
            IOriginContext originContext,
            IEventBus eventBus,
            ILoggerFactory loggerFactory)
        {
            _unitOfWork = unitOfWork;
            _automationRepository = automationRepository;
            _automationRunRepository = automationRunRepository;
            _automationExecutor = automationExecutor;
            _ticketEventRepository = ticketEventRepository;
            _automationContextProvider = automationContextProvider;
            _originContext = originContext;
            _eventBus = eventBus;
            _logger = loggerFactory.Get("Automations");
        }

        public void Handle(TicketUpdated ticketUpdated)
        {
            // Automation, user-merging and job origins are skipped. The Automation check matters most: this
            // handler raises TicketUpdated itself, and without it each failure or run note would
            // start automations again without end.
            if (ticketUpdated.Origin.Type == OriginType.Automation
                || ticketUpdated.Origin.Type == OriginType.UserMerging
                || ticketUpdated.Origin.Type == OriginType.Job)
                return;

            // ticketUpdated.Id is used as the ticket's id; a missing ticket is logged as a warning
            // and nothing is saved.
            if (!_ticketEventRepository.TryGet(ticketUpdated.Id, out Ticket ticket))
            {
                _logger.Warn($"Cannot run automation on removed ticket (Id={ticketUpdated.Id})");
                return;
            }

            // Keeps only the events whose ids appear in EventIds, in the ticket's own order.
            // Example: with events 1, 2, 3 and EventIds {3, 1}, the list is 1, 3. Ids not found on
            // the ticket are dropped, and if none match, the executor is still called with an
            // empty list.
            var ticketEvents = ticket.Events.Where(e => ticketUpdated.EventIds.Contains(e.Id)).ToList();
            // Only active automations with the AfterUpdate trigger, sorted with the same
            // CreationDateOrder(true) as on creation; ToList fixes the list before the loop
            // starts.
            var automations = _automationRepository.Get(new IFilter<Automation>[]
            {
                new IsActiveFilter(true),
                new AutomationTriggerFilter(new[] { AutomationTrigger.AfterUpdate }),
            }, new CreationDateOrder(true)).ToList();

            foreach (var automation in automations)
            {
                var automationRun = new AutomationRun(automation);
                // Sets the origin to this run's id, so the TicketUpdated events raised by the
                // callbacks below carry the Automation origin and are skipped above.
                _automationContextProvider.SetOriginContext(automationRun.Id);

                // The same ticketEvents list is passed to every automation, and the callbacks add
                // to ticket.Events rather than to it, so each automation sees the same selected
                // events.
                var actionRuns = _automationExecutor.ApplyForTicketEvents(ticketEvents.AsEnumerable(),
                    automation, automationRun, TicketActionFailed, TicketAutomationRunAfter);
                foreach (var actionRun in actionRuns)
                    automationRun.ActionRuns.Add(actionRun);

                _automationRunRepository.Add(automationRun);
            }

            // Called once after all automations, so the runs and any events the callbacks added
            // are saved together; unlike the creation handler, no completion event is raised
            // first.
            _unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Callback for a failed action: logs a warning for ACannotExecuteActionException and an
        /// error otherwise, then records the failure on the ticket passed in, without reloading it
        /// from the repository.
        /// </summary>
        private AutomationActionRun TicketActionFailed(System.Exception exception, Ticket ticket,
            AutomationAction action)
        {
            if (exception is ACannotExecuteActionException)
                _logger.Warn(exception);
            else
                _logger.Error(exception);

            // Converted details exist only for an AutomationRunException; for any other exception
            // the list argument is null.
            var ticketAction = new TicketAutomationActionFailed(_originContext.Origin, ticket, action,
                exception is AutomationRunException ex
                    ? new AutomationActionExecuteExceptionConverter().Convert(ex).ToList()
                    : null);

            ticket.Events.Add(ticketAction);

            // Raised for the failure event alone, and followed by AutomationActionFailed carrying
            // the action run built below.
            _eventBus.Trigger(new TicketUpdated(ticket, ticketAction));

            var actionRun = new AutomationActionRun(false, action, ticketAction);

            _eventBus.Trigger(new AutomationActionFailed(actionRun, ticket));
            return actionRun;
        }

        /// <summary>
        /// Callback for a completed run: adds one TicketAutomationRunEvent, holding the run and its
        /// action runs, to the ticket given, with no repository lookup, and raises TicketUpdated
        /// naming just that event.
        /// </summary>
        private void TicketAutomationRunAfter(Ticket ticket, AutomationRun automationRun,
            System.Collections.Generic.IEnumerable<AutomationActionRun> actionRuns)
        {
            var ticketEvent =
                new TicketAutomationRunEvent(_originContext.Origin, ticket, automationRun, actionRuns);
            ticket.Events.Add(ticketEvent);
            _eventBus.Trigger(new TicketUpdated(ticket, ticketEvent));
        }
    }
}
