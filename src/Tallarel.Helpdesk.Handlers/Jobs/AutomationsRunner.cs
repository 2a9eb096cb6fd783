/*
 * Runs every active, schedule-triggered automation against the tickets it targets, taking the
 * automations in creation-date order. Each automation gets an AutomationRun that is saved before
 * its targets are computed. Each target ticket is then handled by an AutomationExecutorWrapper
 * resolved inside its own container scope, and the wrapper reloads the run and the ticket by id.
 * Failed actions and finished runs are written as ticket events and announced on the event bus. An
 * exception ends work on the current automation, is logged, and the loop moves on to the next
 * automation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.AutomationExceptions;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.Automations.Ordering;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.Exceptions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.Repository;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    /// <summary>
    /// RunnerConfigProvider supplies this runner's cron expression, keyed by the AutomationsRunner
    /// type.
    /// </summary>
    public class AutomationsRunner : ICronExecutable
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IAutomationRepository _automationRepository;
        private readonly IAutomationRunRepository _automationRunRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly IAutomationTargetsProvider _automationTargetsProvider;
        private readonly IWindsorContainer _container;
        private readonly ILogger _logger;

        public AutomationsRunner(
            IUnitOfWork unitOfWork,
            IAutomationRepository automationRepository,
            IAutomationRunRepository automationRunRepository,
            ITicketRepository ticketRepository,
            IWindsorContainer container,
            IAutomationTargetsProvider automationTargetsProvider,
            ILoggerFactory loggerFactory)
        {
            _unitOfWork = unitOfWork;
            _automationRepository = automationRepository;
            _automationRunRepository = automationRunRepository;
            _ticketRepository = ticketRepository;
            _container = container;
            _automationTargetsProvider = automationTargetsProvider;
            _logger = loggerFactory.Get<AutomationsRunner>();
        }

        public void Execute()
        {
            // ToList runs the query once, before any run is created, so the set of automations
            // stays fixed for the whole pass.
            var automations = _automationRepository.Get(new IFilter<Automation>[]
                {
                    new IsActiveFilter(true),
                    new AutomationTriggerFilter(new[] { AutomationTrigger.OnSchedule })
                },
                new CreationDateOrder(true)).ToList();

            // One ticket set is fetched per pass and shared by the target filtering of every
            // automation.
            var tickets = _ticketRepository.GetAll();

            foreach (var automation in automations)
            {
                try
                {
                    var automationRun = new AutomationRun(automation);
                    _automationRunRepository.Add(automationRun);

                    // The run must be committed before any ticket is processed, because each
                    // scoped wrapper finds it by Id with Single, which throws if it is not there.
                    _unitOfWork.SaveChanges();

                    // ToArray evaluates the targets completely before any action runs, so changes
                    // made to tickets during this loop cannot add tickets to it or drop tickets
                    // from it.
                    var ticketIds = _automationTargetsProvider
                        .GetFilteredTargets(automation, tickets)
                        .Select(t => t.Id).ToArray();

                    foreach (var ticketId in ticketIds)
                    {
                        // A new scope per ticket gives each execution its own scoped services, so
                        // one ticket's state does not leak into the next.
                        using (_container.BeginScope())
                        {
                            _container.Resolve<AutomationExecutorWrapper>()
                                .ExecuteOnTarget(automationRun.Id, ticketId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If one ticket throws, the remaining tickets of this automation are skipped,
                    // and the run saved above is kept.
                    _logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Needed to resolve AutomationContext and volatile services for scoped lifetimes
        /// </summary>
        public class AutomationExecutorWrapper
        {
            private readonly AutomationContextProvider _automationContextProvider;
            private readonly IAutomationExecutor _automationExecutor;
            private readonly ILogger _logger;
            private readonly IOriginContext _originContext;
            private readonly ITicketRepository _ticketRepository;
            private readonly IEventBus _eventBus;
            /// <summary>
            /// Used only to reload the AutomationRun inside this scope.
            /// </summary>
            private readonly IAutomationContext _automationContext;
            private readonly IUnitOfWork _unitOfWork;

            public AutomationExecutorWrapper(
                AutomationContextProvider automationContextProvider,
                IAutomationExecutor automationExecutor,
                ILoggerFactory loggerFactory,
                IOriginContext originContext,
                ITicketRepository ticketRepository,
                IEventBus eventBus,
                IAutomationContext automationContext,
                IUnitOfWork unitOfWork)
            {
                _automationContextProvider = automationContextProvider;
                _automationExecutor = automationExecutor;
                _logger = loggerFactory.Get("Automations");
                _originContext = originContext;
                _ticketRepository = ticketRepository;
                _eventBus = eventBus;
                _automationContext = automationContext;
                _unitOfWork = unitOfWork;
            }

            public void ExecuteOnTarget(Guid automationRunId, Guid ticketId)
            {
                // Taking ids instead of entities lets this scope load its own instances of the run
                // and ticket.
                var automationRun = _automationContext.AutomationRuns.Single(run => run.Id == automationRunId);
                var ticket = _ticketRepository.Get(ticketId);

                ExecuteOnTarget(automationRun, ticket);
            }

            private void ExecuteOnTarget(AutomationRun automationRun, Ticket ticket)
            {
                var automation = automationRun.Automation;
                // This is called before ApplyForTicket, so the executor and both callbacks run
                // with this run's origin already set.
                _automationContextProvider.SetOriginContext(automationRun.Id);

                // The executor calls TicketActionFailed for each action that throws and
                // TicketAutomationRunAfter once the ticket is done, and it returns the action runs
                // to record.
                var actionRunForTicket = _automationExecutor.ApplyForTicket<AutomationActionRun>(ticket, automation, automationRun,
                    TicketActionFailed, TicketAutomationRunAfter);

                foreach (var actionRun in actionRunForTicket)
                {
                    automationRun.ActionRuns.Add(actionRun);
                }

                // This single save stores the new action runs together with the ticket events the
                // callbacks added.
                _unitOfWork.SaveChanges();
            }

            private AutomationActionRun TicketActionFailed(Exception exception, Ticket target,
                AutomationAction action)
            {
                // An action that cannot execute is logged only as a warning, and any other
                // exception is logged as an error, but both go through the same recording steps
                // below.
                if (exception is ACannotExecuteActionException)
                {
                    _logger.Warn(exception);
                }
                else
                {
                    _logger.Error(exception);
                }

                // The ticket is reloaded through this scope's repository so that the event is
                // added to the ticket instance this scope tracks.
                var trackedTicket = _ticketRepository.Get(target.Id);

                // Structured error details are attached only for an AutomationRunException; for
                // any other exception the list is null.
                var automationActionFailed = new TicketAutomationActionFailed(
                    _originContext.Origin,
                    trackedTicket,
                    action,
                    exception is AutomationRunException executeException
                        ? new AutomationActionExecuteExceptionConverter().Convert(executeException).ToList()
                        : null);

                trackedTicket.Events.Add(automationActionFailed);

                _eventBus.Trigger(new TicketUpdated(trackedTicket, automationActionFailed));

                var automationActionRun = new AutomationActionRun(
                    false,
                    action,
                    automationActionFailed);

                // This second event carries the original target, not the reloaded ticket.
                _eventBus.Trigger(new Helpdesk.Automations.DomainEvents.AutomationActionFailed(
                    automationActionRun,
                    target));

                // The executor receives this failed action run and includes it in the results that
                // are added to the run.
                return automationActionRun;
            }

            private void TicketAutomationRunAfter(
                Ticket target,
                AutomationRun automationRun,
                IEnumerable<AutomationActionRun> actionRuns)
            {
                var trackedTicket = _ticketRepository.Get(target.Id);

                // This records the whole run on the ticket, including all the action runs passed
                // in by the executor.
                var ticketEvent = new TicketAutomationRunEvent(_originContext.Origin, trackedTicket, automationRun, actionRuns);

                trackedTicket.Events.Add(ticketEvent);

                _eventBus.Trigger(new TicketUpdated(trackedTicket, ticketEvent));
            }
        }

        internal class AutomationActionExecuteExceptionConverter
        {
            /// <summary>
            /// Maps the errors of a run exception to ticket error records; errors of other types
            /// yield nothing. For example, the errors [MissingEmail for user A, some other error]
            /// give one TicketAutomationActionEmailSendError for A. Because it uses yield, nothing
            /// is built until the caller enumerates the result, and each record gets a fresh Guid.
            /// </summary>
            public IEnumerable<TicketAutomationActionError> Convert(
                AutomationRunException exception)
            {
                foreach (var automationRunError in exception.Errors)
                {
                    if (automationRunError is MissingEmailAutomationRunError missingEmailAutomationRunError)
                    {
                        yield return new TicketAutomationActionEmailSendError
                        {
                            Id = Guid.NewGuid(),
                            UserId = missingEmailAutomationRunError.UserId,
                        };
                    }

                    if (automationRunError is UserDeletedAutomationRunError userDeletedAutomationRunError)
                    {
                        yield return new TicketAutomationActionUserDeletedError
                        {
                            Id = Guid.NewGuid(),
                            UserId = userDeletedAutomationRunError.UserId,
                        };
                    }
                }
            }
        }
    }
}
